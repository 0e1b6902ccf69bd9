/*
 * Builds a popup body as a stack and sets it as the PopupPage's DialogContent: a title label, a
 * host for the caller's view and a Close button. Setting ContentView moves that view into the
 * host, and Title changes show or hide the label. Close only publishes a HidePopupMessage for this
 * popup through the Messenger; whatever handles that message does the hiding.
 */
using SolsaNo.Messages;
using SolsaNo.Services;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    /// <summary>
    /// Popup that shows ContentView under its Title, with a Close button that asks the popup host
    /// to hide it.
    /// </summary>
    public class ContentPopupView : PopupPage
    {
        /// <summary>
        /// The change callback writes straight into contentHost. Setting ContentView to null
        /// empties the host.
        /// </summary>
        public static readonly BindableProperty ContentViewProperty =
            BindableProperty.Create(nameof(ContentView), typeof(View), typeof(ContentPopupView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((ContentPopupView)bindable).contentHost.Content = (View)newValue);

        readonly Label titleLabel;
        readonly ContentView contentHost;

        public ContentPopupView()
        {
            // Stays hidden until a non-empty Title arrives.
            titleLabel = new Label
            {
                AutomationId = "popupLblTitle",
                HorizontalOptions = LayoutOptions.Center,
                IsVisible = false
            };
            // The font follows the SemiboldTypeface resource, including later changes to it.
            titleLabel.SetDynamicResource(Label.FontFamilyProperty, "SemiboldTypeface");

            contentHost = new ContentView { VerticalOptions = LayoutOptions.FillAndExpand };

            // Inside this namespace Button resolves to SolsaNo.Views.Button, so the Clicked below
            // is that type's re-raised event.
            var closeButton = new Button
            {
                AutomationId = "popupBtnClose",
                Text = "Close",
                StyleClass = new[] { "DarkGrey" },
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 80
            };
            closeButton.Clicked += (sender, e) => Messenger.Instance.Publish(new HidePopupMessage(this));

            DialogContent = new StackLayout
            {
                Spacing = 15,
                Children = { titleLabel, contentHost, closeButton }
            };
        }

        public View ContentView
        {
            get => (View)GetValue(ContentViewProperty);
            set => SetValue(ContentViewProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // titleLabel is null until the constructor assigns it, so title changes raised before
            // then are skipped. An empty or null Title hides the label.
            if (propertyName == TitleProperty.PropertyName && titleLabel != null)
            {
                titleLabel.Text = Title;
                titleLabel.IsVisible = !string.IsNullOrEmpty(Title);
            }
        }
    }
}
