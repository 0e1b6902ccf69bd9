/*
 * Builds a hint bubble as a stack of a rotated square and a coloured box holding the text; the
 * arrow direction sets their order and side. Tapping either the label or the bubble starts Close.
 * A flag lets Close run only once: it fades the hint out, removes it from a Layout<View> parent
 * and then calls HintClosedAction.
 */
using System;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    /// <summary>
    /// A speech bubble with an arrow at one corner. A tap fades it out, takes it off its layout and
    /// runs HintClosedAction.
    /// </summary>
    public class HintBox : ContentView
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(HintBox), null,
                propertyChanged: (bindable, oldValue, newValue) => ((HintBox)bindable).label.Text = (string)newValue);

        readonly Label label;
        /// <summary>
        /// Set on the first Close and never cleared, so a closing or closed hint ignores later
        /// taps.
        /// </summary>
        bool closing;

        public Action HintClosedAction { get; set; }

        public HintBox() : this(HintArrowDirection.TopLeft, null)
        {
        }

        public HintBox(HintArrowDirection direction, string text)
        {
            label = new Label { AutomationId = "lblHint", TextColor = Color.White };
            label.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Close) });

            var bubble = new ContentView { Content = label, Padding = new Thickness(12, 10) };
            bubble.SetDynamicResource(BackgroundColorProperty, "AccentColor");
            bubble.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Close) });

            // Only the two Left directions put the arrow at the start of the row; every other
            // value puts it at the end.
            var left = direction == HintArrowDirection.TopLeft || direction == HintArrowDirection.BottomLeft;
            // A 14 by 14 square turned 45 degrees shows as a diamond. The stack spacing of -7
            // overlaps half its box with the bubble of the same colour, so the two join into a
            // pointer.
            var arrow = new BoxView
            {
                WidthRequest = 14,
                HeightRequest = 14,
                Rotation = 45,
                Margin = new Thickness(18, 0),
                HorizontalOptions = left ? LayoutOptions.Start : LayoutOptions.End
            };
            arrow.SetDynamicResource(BoxView.ColorProperty, "AccentColor");

            var stack = new StackLayout { Spacing = -7 };
            // Top directions put the arrow above the bubble; every other value puts it below.
            if (direction == HintArrowDirection.TopLeft || direction == HintArrowDirection.TopRight)
            {
                stack.Children.Add(arrow);
                stack.Children.Add(bubble);
            }
            else
            {
                stack.Children.Add(bubble);
                stack.Children.Add(arrow);
            }
            Content = stack;

            // Set only after label exists, because the change callback writes into it.
            Text = text;
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        async void Close()
        {
            if (closing)
                return;
            closing = true;

            // Uses FadeTo's default length, and removal waits for the fade to finish.
            await this.FadeTo(0);
            (Parent as Layout<View>)?.Children.Remove(this);
            // Runs even when the parent is not a Layout<View> and nothing was removed.
            HintClosedAction?.Invoke();
        }
    }
}
