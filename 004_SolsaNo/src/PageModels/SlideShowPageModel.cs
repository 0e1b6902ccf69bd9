using System.Windows.Input;
using SolsaNo.Models;
using SolsaNo.PageModels.Base;
using Xamarin.Forms;

namespace SolsaNo.PageModels
{
    /// <summary>
    /// Init data: the SlideDeck to show. The page sets ClosePageCommand.
    /// </summary>
    public class SlideShowPageModel : BasePageModel
    {
        public SlideDeck SlideDeck { get; set; }

        /// <summary>
        /// The slide shown, from 0; the page's carousel follows it both ways.
        /// </summary>
        public new int CurrentPage { get; set; }

        public bool LastSlide => SlideDeck?.Slides != null && CurrentPage >= SlideDeck.Slides.Count - 1;

        public ICommand ClosePageCommand { get; set; }

        public ICommand CloseCommand => new Command(() => ClosePageCommand?.Execute(null));

        public ICommand FinishCommand => new Command(() => ClosePageCommand?.Execute(null));

        public ICommand PreviousCommand => new Command(() =>
        {
            if (CurrentPage > 0) CurrentPage--;
        });

        public ICommand NextCommand => new Command(() =>
        {
            if (!LastSlide) CurrentPage++;
        });

        public override void Init(object initData)
        {
            base.Init(initData);

            SlideDeck = initData as SlideDeck;
        }
    }
}
