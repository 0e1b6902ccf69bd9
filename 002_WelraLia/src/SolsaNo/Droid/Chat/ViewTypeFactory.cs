/*
 * Chooses a chat row's view type from whether the current user sent the message, then inflates the
 * matching outgoing or incoming image cell into a view holder for that type.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using BravoTix.Common;

using Resource = SolsaNo.Droid.Resource;

namespace SolsaNo.Droid.Chat
{
    internal class ViewTypeFactory
    {
        /// <summary>
        /// The result depends only on isCurrentUser: true gives Outgoing, false gives Incoming.
        /// </summary>
        internal static ItemViewType GetItemViewType(MessageType messageType, bool isCurrentUser)
        {
            return isCurrentUser
                ? ItemViewType.Outgoing
                : ItemViewType.Incoming;
        }

        internal static RecyclerView.ViewHolder CreateItemView(ViewGroup parent, ItemViewType viewType)
        {
            MessageViewHolder viewHolder = null;
            // None, or any value without a case, leaves viewHolder null and returns null.
            switch (viewType)
            {
                case ItemViewType.Outgoing:
                    // Passing parent with attachToRoot false lets the layout parameters resolve
                    // against the list while RecyclerView attaches the view itself.
                    viewHolder = new MessageImageViewHolder(Android.Views.LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_chat_outgoing_image, parent, false));
                    break;
                case ItemViewType.Incoming:
                    viewHolder = new MessageImageViewHolder(Android.Views.LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_chat_incoming_image, parent, false));
                    break;
            }

            return viewHolder;
        }
    }

    internal enum ItemViewType
    {
        None,
        Outgoing,
        Incoming
    }
}
