/*
 * ViewTutorialCommand pushes the slide-show page model with a SlideDeck built from
 * Constants.TutorialSlides.
 */
using System.Windows.Input;
using SolsaNo.Models;
using SolsaNo.PageModels;
using SolsaNo.PageModels.Base;
using Xamarin.Forms;

namespace SolsaNo.ViewModels.Tutorial
{
    public class ViewTutorialViewModel : BasePageModel
    {
        public ICommand ViewTutorialCommand => new Command(async () =>
            await CoreMethods.PushPageModel<SlideShowPageModel>(new SlideDeck { Slides = Constants.TutorialSlides }, true));
    }
}
