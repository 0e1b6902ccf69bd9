using System.Windows.Input;
using SolsaNo.PageModels.Base;
using Xamarin.Forms;

namespace SolsaNo.PageModels.Oils
{
    /// <summary>
    /// Switches the page between the age chart and the roller-bottle chart.
    /// </summary>
    public class DilutionChartPageModel : BasePageModel
    {
        public bool ShowAgeDilution { get; set; } = true;

        public ICommand AgeDilutionCommand => new Command(() => ShowAgeDilution = true);

        public ICommand RollerBottleCommand => new Command(() => ShowAgeDilution = false);
    }
}
