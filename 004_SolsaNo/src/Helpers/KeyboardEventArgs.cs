/*
 * Event delegate and arguments that carry two vertical keyboard positions, Top and ContentTop, as
 * doubles.
 */
using System;
using Xamarin.Forms;

namespace SolsaNo.Helpers
{
    public delegate void KeyboardEventHandler(object sender, KeyboardEventArgs e);
    public class KeyboardEventArgs : EventArgs
    {
        public double Top { get; set; }
        public double ContentTop { get; set; }
    }
}
