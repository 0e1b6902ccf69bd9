/*
 * Raises OnKeyboardChanged with keyboard positions and can hide the keyboard.
 */
using SolsaNo.Helpers;

namespace SolsaNo.Services.Interfaces
{
    public interface IKeyboardService
    {
        event KeyboardEventHandler OnKeyboardChanged;

        void HideKeyboard();
    }
}
