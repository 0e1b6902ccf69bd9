namespace SolsaNo.Models
{
    /// <summary>
    /// The server sends Id, Name and Type; the icon, check image and border colour come from
    /// Constants.TopLevelUseCategories by Type.
    /// </summary>
    public class TopLevelUseCategory : DatabaseModel
    {
        #region Properties

        public string Name { get; set; }

        public TopLevelUseCategoryType Type { get; set; }

        public string IconImageName { get; set; }

        public string CheckImageName { get; set; }

        public string BorderColorHex { get; set; }

        #endregion
    }
}
