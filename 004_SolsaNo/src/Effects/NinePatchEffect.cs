/*
 * Routes to "SolsaNo.NinePatchEffect" with an image name, cap insets and content insets. Each
 * raises PropertyChanged only when its value changes.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace SolsaNo.Effects
{
    public class NinePatchEffect : RoutingEffect, INotifyPropertyChanged
    {
		private string _image;
		public string Image
		{
			get => _image;
			set
			{
				// Ordinal comparison treats "Bg" and "bg" as different. Setting null over null
				// raises nothing.
				if (string.Equals(_image, value, StringComparison.Ordinal))
					return;

				_image = value;
				OnPropertyChanged(new PropertyChangedEventArgs(nameof(Image)));
			}
		}

        /// <summary>
        /// Both inset values start at zero on every side until set.
        /// </summary>
        private Thickness _capInsets;
        public Thickness CapInsets
        {
            get => _capInsets;
            set
            {
                if (_capInsets == value)
                    return;

                _capInsets = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CapInsets)));
            }
        }

        private Thickness _contentInsets;
        public Thickness ContentInsets
        {
            get => _contentInsets;
            set
            {
                if (_contentInsets == value)
                    return;

                _contentInsets = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContentInsets)));
            }
        }

        public NinePatchEffect() : base ($"SolsaNo.NinePatchEffect") { }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs) { PropertyChanged?.Invoke(this, eventArgs); }
    }
}
