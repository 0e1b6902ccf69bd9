/*
 * Message carrying the path to a mentor picture as a plain string, stored without any validation.
 */
namespace SolsaNo.Messages
{
    public class MentorPictureChangedMessage : MvxMessage
    {
        public string ImagePath { get; set; }

        public MentorPictureChangedMessage(object sender, string imagePath) : base(sender)
        {
            ImagePath = imagePath;
        }
    }
}
