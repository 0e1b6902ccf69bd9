/*
 * Circle-crop image transformation fixed to the chat-picture border width and colour.
 */
using FFImageLoading.Work;

namespace SolsaNo.Views
{
    class CircleTransformation : FFImageLoading.Transformations.CircleTransformation
    {
        public CircleTransformation() : base((double) Colors.ChatPicBorderSize, Colors.ToHex(Colors.ChatPicBorderColor))
        {
        }
    }
}
