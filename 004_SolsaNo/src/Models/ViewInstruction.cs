namespace SolsaNo.Models
{
    /// <summary>
    /// The instruction text shown for one view, found by ViewName.
    /// </summary>
    public class ViewInstruction : DatabaseModel
    {
        #region Properties

        public string ViewName { get; set; }

        public string Instructions { get; set; }

        #endregion
    }
}
