/*
 * Shows a recipe testimonial whose text label takes its line limit from the MaxLines bindable
 * property. Tapping the view publishes a message through the shared Messenger carrying a popup
 * built from the current binding context. The view hides itself whenever it has no binding
 * context.
 */
using SolsaNo.Messages;
using SolsaNo.Models;
using SolsaNo.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecipeTestimonialView : ContentView
    {
       
        /// <summary>
        /// MaxLines defaults to 3, as the XAML label starts at MaxLines="3". The property-changed
        /// callback pushes each new value to testimonialLabel.
        /// </summary>
        public static BindableProperty MaxLinesProperty = BindableProperty.Create(nameof(MaxLines), typeof(int), typeof(RecipeTestimonialView), 3, 
            BindingMode.OneWay, null, OnMaxLinesChanged);

        public int MaxLines
        {
            get
            {
                return (int)GetValue(MaxLinesProperty);
            }

            set
            {
                // Equal values return early, so no store or notification happens.
                if (MaxLines == value)
                {
                    return;
                }

                SetValue(MaxLinesProperty, value);
                // SetValue has already run OnMaxLinesChanged, so the label is updated before this
                // notification.
                OnPropertyChanged(nameof(MaxLines));
            }
        }

        /// <summary>
        /// Attached to the view in the constructor and given the popup command there.
        /// </summary>
        public TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();

        public RecipeTestimonialView()
        {
            InitializeComponent();
            
            GestureRecognizers.Add(tapGestureRecognizer);

            tapGestureRecognizer.Command = new Command(() =>
            {
                // A binding context of another type becomes null through the cast, and the popup
                // receives that null.
                Messenger.Instance.Publish(new ShowPopupMessage(this, null, new Recipes.RecipeTestimonialPopupView(BindingContext as RecipeTestimonial)));
            });

            // This runs before any binding or setter can act, so it copies the default 3, the
            // XAML value.
            this.testimonialLabel.MaxLines = MaxLines;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A cleared context, such as null, makes the view invisible.
            IsVisible = (BindingContext != null);
        }

        private static void OnMaxLinesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((RecipeTestimonialView)bindable).testimonialLabel.MaxLines = (int)newValue;
        }
    }
}
