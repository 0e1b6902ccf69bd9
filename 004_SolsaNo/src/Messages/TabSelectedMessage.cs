/*
 * Message carrying a tab's integer index; the class has default internal access.
 */
namespace SolsaNo.Messages
{
    class TabSelectedMessage : MvxMessage
    {
        public int TabIndex { get; set; }
        public TabSelectedMessage(object sender, int tabIndex) : base(sender)
        {
            TabIndex = tabIndex;
        }
    }
}
