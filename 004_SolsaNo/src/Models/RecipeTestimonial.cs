using System;
using System.ComponentModel;

namespace SolsaNo.Models
{
    /// <summary>
    /// Property changes are raised by PropertyChanged.Fody, so a changed Rating shows at once.
    /// </summary>
    public class RecipeTestimonial : DatabaseModel, INotifyPropertyChanged
    {
        #region Properties

        public Guid RecipeId { get; set; }

        public Guid AuthorId { get; set; }

        public string AuthorName { get; set; }

        public string Testimonial { get; set; }

        public int Rating { get; set; }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
