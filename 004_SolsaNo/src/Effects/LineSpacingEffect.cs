/*
 * Routes to the platform effect "SolsaNo.LineSpacingEffect" with one integer spacing value. It
 * raises PropertyChanged only when that value actually changes.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace SolsaNo.Effects
{
    public class LineSpacingEffect : RoutingEffect, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts at 0, so setting 0 first raises no event.
        /// </summary>
        private int _value;
        public int Value
        {
            get => _value;
            set
            {
                if (_value == value)
                    return;

                _value = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Value)));
            }
        }

        public LineSpacingEffect() : base ($"SolsaNo.LineSpacingEffect") { }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
