using System.Windows.Input;
using Newtonsoft.Json;
using SolsaNo.Models.Interfaces;

namespace SolsaNo.Models
{
    /// <summary>
    /// A use ("tag") of oils and recipes. Aromatic, Topical and Internal stay false unless the
    /// data sets them.
    /// </summary>
    public class UseCategory : DatabaseModel, ICategory
    {
        #region Properties

        public string Name { get; set; }

        public string ImageUrl { get; set; }

        public bool Aromatic { get; set; }

        public bool Topical { get; set; }

        public bool Internal { get; set; }

        /// <summary>
        /// Set by the page that shows the use as a tile; a tap on the tile runs it.
        /// </summary>
        [JsonIgnore]
        public ICommand ClickedCommand { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            return Name;
        }

        #endregion
    }
}
