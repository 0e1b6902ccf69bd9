/*
 * Hides the soft keyboard in the app's current activity through the Android input method manager,
 * serving as the Android side of IKeyboardService.
 */
using Android.Content;
using Android.Runtime;
using Android.Views.InputMethods;
using Plugin.CurrentActivity;
using SolsaNo.Helpers;
using SolsaNo.Services.Interfaces;

namespace SolsaNo.Droid.Services
{
    [Preserve(AllMembers = true)]
    public class KeyboardService : IKeyboardService
    {
        public event KeyboardEventHandler OnKeyboardChanged;

        /// <summary>
        /// Closes the soft keyboard of the view that has the focus.
        /// </summary>
        public void HideKeyboard()
        {
            var activity = CrossCurrentActivity.Current.Activity;
            // When no view has focus, the decor view's window token still identifies the
            // activity's window, so the keyboard is hidden anyway.
            var view = activity.CurrentFocus ?? activity.Window.DecorView;
            var inputMethodManager = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }
    }
}
