/*
 * Routes to the platform effect registered as "SolsaNo.FrameEffect" and exposes border radius,
 * color, thickness, dash style, background color and padding. Each setter stores a new value and
 * raises PropertyChanged with that property's name, so a listening platform renderer can react to
 * changes after attaching. Setting a value equal to the current one raises nothing. The defaults
 * are radius 5, thickness 1, default colors, no dash and zero padding.
 */
using System.ComponentModel;
using Xamarin.Forms;

namespace SolsaNo.Effects
{
    public class FrameEffect : RoutingEffect, INotifyPropertyChanged
    {
        private float _radius = 5f;
        public float Radius
        {
            get => _radius;
            set
            {
                // Floats are compared exactly, so setting 5 then 5 raises nothing, while 5 then
                // 5.0001 raises an event.
                if (_radius == value)
                    return;

                _radius = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Radius)));
            }
        }

        private Color _color = Color.Default;
        public Color Color
        {
            get => _color;
            set
            {
                // An equal color raises no event.
                if (_color == value)
                    return;

                _color = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Color)));
            }
        }

        private float _thickness = 1f;
        public float Thickness
        {
            get => _thickness;
            set
            {
                if (_thickness == value)
                    return;

                _thickness = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Thickness)));
            }
        }

        private bool _dashed;
        public bool Dashed
        {
            get => _dashed;
            set
            {
                if (_dashed == value)
                    return;

                _dashed = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Dashed)));
            }
        }

        private Color _backgroundColor = Color.Default;
        public Color BackgroundColor
        {
            get => _backgroundColor;
            set
            {
                if (_backgroundColor == value)
                    return;

                _backgroundColor = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BackgroundColor)));
            }
        }

        /// <summary>
        /// The padding stays at zero on every side until it is set.
        /// </summary>
        private Thickness _padding;
        public Thickness Padding
        {
            get => _padding;
            set
            {
                if (_padding == value)
                    return;

                _padding = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Padding)));
            }
        }

        public FrameEffect() : base ($"SolsaNo.FrameEffect")
        {
        }

        /// <summary>
        /// Handlers run synchronously, on the thread that set the property.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // The null check lets the setters run when nothing has subscribed.
            PropertyChanged?.Invoke(this, eventArgs);
        }
    }
}
