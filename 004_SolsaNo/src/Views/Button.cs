/*
 * Adds image placement settings to the Forms button and re-raises its Clicked event under its own
 * delegate type. Changing ImagePosition or Spacing rebuilds ContentLayout from both values. The
 * other image settings are only stored here for a renderer to read.
 */
using System;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    /// <summary>
    /// A Forms button with image placement settings. ImagePosition and Spacing go into ContentLayout;
    /// ImagePadding, ImageHeight and TextHorizontalOption are left to the platform renderer.
    /// </summary>
    public class Button : Xamarin.Forms.Button
    {
        public delegate void ClickedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Hides the base event. Handlers added through this type run whenever the base button's
        /// Clicked fires.
        /// </summary>
        public new event ClickedEventHandler Clicked;

        public static readonly BindableProperty ImagePaddingProperty =
            BindableProperty.Create(nameof(ImagePadding), typeof(Thickness), typeof(Button), default(Thickness));

        public static readonly BindableProperty ImageHeightProperty =
            BindableProperty.Create(nameof(ImageHeight), typeof(double), typeof(Button), -1d);

        /// <summary>
        /// The default of 10 does not pass through OnContentLayoutChanged. ContentLayout keeps the
        /// base button's default until Spacing or ImagePosition is actually set.
        /// </summary>
        public static readonly BindableProperty SpacingProperty =
            BindableProperty.Create(nameof(Spacing), typeof(double), typeof(Button), 10d, propertyChanged: OnContentLayoutChanged);

        public static readonly BindableProperty ImagePositionProperty =
            BindableProperty.Create(nameof(ImagePosition), typeof(ImagePosition), typeof(Button), ImagePosition.Left, propertyChanged: OnContentLayoutChanged);

        public static readonly BindableProperty TextHorizontalOptionProperty =
            BindableProperty.Create(nameof(TextHorizontalOption), typeof(LayoutOptions), typeof(Button), LayoutOptions.Center);

        public Button()
        {
            // Forwards each base click to this type's Clicked, with this button as sender.
            // Subscribers see the same clicks through either event.
            base.Clicked += (sender, e) => Clicked?.Invoke(this, e);
        }

        public Thickness ImagePadding
        {
            get => (Thickness)GetValue(ImagePaddingProperty);
            set => SetValue(ImagePaddingProperty, value);
        }

        public double ImageHeight
        {
            get => (double)GetValue(ImageHeightProperty);
            set => SetValue(ImageHeightProperty, value);
        }

        public double Spacing
        {
            get => (double)GetValue(SpacingProperty);
            set => SetValue(SpacingProperty, value);
        }

        public ImagePosition ImagePosition
        {
            get => (ImagePosition)GetValue(ImagePositionProperty);
            set => SetValue(ImagePositionProperty, value);
        }

        public LayoutOptions TextHorizontalOption
        {
            get => (LayoutOptions)GetValue(TextHorizontalOptionProperty);
            set => SetValue(TextHorizontalOptionProperty, value);
        }

        /// <summary>
        /// Reads both properties after either one changes. Setting one rebuilds the layout with the
        /// current value of the other.
        /// </summary>
        static void OnContentLayoutChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (Button)bindable;
            // Any position other than Right falls to Left.
            var position = button.ImagePosition == ImagePosition.Right
                ? ButtonContentLayout.ImagePosition.Right
                : ButtonContentLayout.ImagePosition.Left;
            button.ContentLayout = new ButtonContentLayout(position, button.Spacing);
        }
    }
}
