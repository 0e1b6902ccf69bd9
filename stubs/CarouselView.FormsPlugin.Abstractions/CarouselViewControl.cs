// Stand-in for CarouselView.FormsPlugin's CarouselViewControl: shows the item at Position (items are views).
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace CarouselView.FormsPlugin.Abstractions
{
    /// <summary>
    /// Shows only the item at Position, and only if that item is a View; unlike the plugin,
    /// IsSwipeEnabled and Orientation change nothing.
    /// </summary>
    public class CarouselViewControl : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselViewControl),
                propertyChanged: (bindable, oldValue, newValue) => ((CarouselViewControl)bindable).ShowPosition());

        public static readonly BindableProperty PositionProperty =
            BindableProperty.Create(nameof(Position), typeof(int), typeof(CarouselViewControl), 0, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((CarouselViewControl)bindable).ShowPosition());

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int Position
        {
            get => (int)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public bool IsSwipeEnabled { get; set; }

        public CarouselViewOrientation Orientation { get; set; }

        void ShowPosition()
        {
            Content = ItemsSource?.Cast<object>().ElementAtOrDefault(Position) as View;
        }
    }

    public enum CarouselViewOrientation
    {
        Horizontal
    }
}
