/*
 * Draws five equal star columns, each holding a 30-point circle with its number in white on top.
 * UpdateDots colours dot i purple when Data is above i and grey otherwise. For example Data 2
 * fills dots 1 and 2, 5 or more fills all five, and 0 or less fills none.
 */
using Xamarin.Forms;

namespace SolsaNo.Views.Referral
{
    /// <summary>
    /// Five numbered dots; the first Data of them are filled, one per credit earned.
    /// </summary>
    public class ReferralGauge : Grid
    {
        const int Steps = 5;

        public static readonly BindableProperty DataProperty =
            BindableProperty.Create(nameof(Data), typeof(int), typeof(ReferralGauge), 0,
                propertyChanged: (bindable, oldValue, newValue) => ((ReferralGauge)bindable).UpdateDots());

        readonly BoxView[] dots = new BoxView[Steps];

        public ReferralGauge()
        {
            Margin = new Thickness(28, 0);
            for (int i = 0; i < Steps; i++)
            {
                ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                dots[i] = new BoxView { WidthRequest = 30, HeightRequest = 30, CornerRadius = 15, HorizontalOptions = LayoutOptions.Center };
                Children.Add(dots[i], i, 0);
                Children.Add(new Label
                {
                    Text = (i + 1).ToString(),
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                }, i, 0);
            }
            // Applies the default Data of 0 at construction, since the change callback does not
            // run for a default value.
            UpdateDots();
        }

        public int Data
        {
            get => (int)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        void UpdateDots()
        {
            for (int i = 0; i < Steps; i++)
                dots[i].Color = Data > i ? Color.FromHex("#ae95da") : Color.FromHex("#ccc");
        }
    }
}
