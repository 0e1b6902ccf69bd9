/*
 * Shows Description in a label cut to four lines with a trailing ellipsis, above a right-aligned
 * "More" label whose tap runs Command. The property's change callback copies the text into the
 * label; no binding is used. Colours and fonts come from dynamic resources, so they follow changes
 * to the AccentColor and BoldTypeface entries.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    /// <summary>
    /// The first lines of Description with a "More" link that runs Command.
    /// </summary>
    public class DescriptionView : ContentView
    {
        /// <summary>
        /// A null Description clears the label.
        /// </summary>
        public static readonly BindableProperty DescriptionProperty =
            BindableProperty.Create(nameof(Description), typeof(string), typeof(DescriptionView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((DescriptionView)bindable).descriptionLabel.Text = (string)newValue);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(DescriptionView));

        readonly Label descriptionLabel;

        public DescriptionView()
        {
            descriptionLabel = new Label
            {
                AutomationId = "lblDescription",
                MaxLines = 4,
                LineBreakMode = LineBreakMode.TailTruncation
            };

            var moreLabel = new Label
            {
                AutomationId = "btnMoreDescription",
                Text = "More",
                HorizontalOptions = LayoutOptions.End
            };
            moreLabel.SetDynamicResource(Label.TextColorProperty, "AccentColor");
            moreLabel.SetDynamicResource(Label.FontFamilyProperty, "BoldTypeface");
            moreLabel.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // A tap does nothing while Command is unset or CanExecute(null) returns false.
                    // The parameter is always null.
                    if (Command != null && Command.CanExecute(null))
                        Command.Execute(null);
                })
            });

            // Gives 20 of horizontal padding on both sides and 5 between the text and the link.
            Content = new StackLayout
            {
                Padding = new Thickness(20, 0),
                Spacing = 5,
                Children = { descriptionLabel, moreLabel }
            };
        }

        public string Description
        {
            get => (string)GetValue(DescriptionProperty);
            set => SetValue(DescriptionProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
    }
}
