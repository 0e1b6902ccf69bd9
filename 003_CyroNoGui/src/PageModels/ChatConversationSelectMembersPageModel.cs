/*
 * Loads the host app's contacts into selectable rows when the page initialises. Create sends the
 * selected users to the chat client and pushes the new conversation page with the created
 * channel's id. Cancel pops the modal, handing back true.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using WelraLia.Core;
using BravoTix.Client;
using JalneRo.Dtos;
using Xamarin.Forms;

namespace CyroNo.Gui.PageModels
{
    /// <summary>
    /// Picks the people for a new conversation, then opens it in the same modal stack.
    /// </summary>
    public class ChatConversationSelectMembersPageModel : BasePageModel
    {
        public ObservableCollection<Member> Members { get; set; }

        public Command CreateCommand
        {
            get
            {
                return new Command(async () =>
                {
                    var picked = Members.Where(x => x.IsSelected).Select(x => x.User).ToList();
                    // With nothing selected the command returns without creating a channel or
                    // showing anything.
                    if (picked.Count == 0)
                    {
                        return;
                    }

                    try
                    {
                        var channel = await ChatClient.Current.Channels.CreateChannel(picked);
                        await CoreMethods.PushPageModel<ChatConversationNewPageModel>(new ChatConversationNewPageModel.InitParams { ChannelId = channel.Id });
                    }
                    catch (Exception ex)
                    {
                        // A failure either to create the channel or to push the page lands here;
                        // the error is tracked, an alert is shown and this page stays open.
                        WelraLiaCore.Insight.TrackError(ex);
                        Acr.UserDialogs.UserDialogs.Instance.Alert("Please make sure you are connected to the internet and try again.", "Chat Failed");
                    }
                });
            }
        }

        public Command CancelCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // true tells the list to skip its next refresh
                    await CoreMethods.PopPageModel(data: true, modal: true);
                });
            }
        }

        /// <summary>
        /// Members stays null until GetContacts completes, which happens after Init has already
        /// returned to its caller.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);

            var contacts = await ChatGui.Settings.GetContacts.Invoke();
            // Each contact starts unselected; the selection is kept on the Member rows, not on
            // User.
            Members = new ObservableCollection<Member>(contacts.Select(x => new Member { User = x }));
        }

        public class Member : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            public User User { get; set; }

            public string Name => User.FirstName + " " + User.LastName;

            /// <summary>
            /// CreateCommand takes the users from the rows where this is true.
            /// </summary>
            public bool IsSelected { get; set; }
        }
    }
}
