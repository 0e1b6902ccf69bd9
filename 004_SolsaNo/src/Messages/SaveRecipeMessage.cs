/*
 * Message carrying one of three nested confirmation modes for a recipe save; ActionMode is fixed
 * at construction.
 */
namespace SolsaNo.Messages
{
    public class SaveRecipeMessage : MvxMessage
    {
        public enum SaveRecipeConfirmation
        {
            /// <summary>
            /// NONE has the value 0, so a default SaveRecipeConfirmation is NONE.
            /// </summary>
            NONE,
            SAVE,
            TERMSOFUSE
        }

        public SaveRecipeMessage(object sender, SaveRecipeConfirmation actionMode) : base(sender)
        {
            ActionMode = actionMode;
        }

        public SaveRecipeConfirmation ActionMode { get; }
    }
}
