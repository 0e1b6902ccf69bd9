using System;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;

namespace SolsaNo.Models
{
    /// <summary>
    /// Property changes are raised by PropertyChanged.Fody. OilId is set only when the ingredient
    /// is one of the oils.
    /// </summary>
    public class RecipeIngredient : INotifyPropertyChanged
    {
        #region Properties

        public string Quantity { get; set; }

        public string Unit { get; set; }

        public string Name { get; set; }

        public Guid? OilId { get; set; }

        /// <summary>
        /// "Quantity Unit Name", leaving out the blank parts.
        /// </summary>
        [JsonIgnore]
        public string FormattedName => string.Join(" ", new[] { Quantity, Unit, Name }.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()));

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
