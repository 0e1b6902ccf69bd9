/*
 * Shows a contact's avatar. With no contact bound the control is hidden; otherwise it shows the
 * contact's initials and, when a picture URI is present, loads that picture into the cached image.
 * Every property change goes through the static callback, which the constructor also calls once.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using SolsaNo.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactAvatar : AbsoluteLayout
    {      

        public static BindableProperty ContactProperty =
            BindableProperty.Create(nameof(Contact), typeof(Contact), typeof(ContactAvatar), null, BindingMode.OneWay, null, OnContactChanged);

        public Contact Contact
        {
            get { return (Contact)GetValue(ContactProperty); }
            set
            {
                // Assigning an equal contact again returns early, so neither SetValue nor the
                // explicit notification runs.
                if (Equals(Contact, value))
                    return;

                SetValue(ContactProperty, value);
                OnPropertyChanged(nameof(Contact));
            }
        }

        public ContactAvatar()
        {
            InitializeComponent();
            // Runs after InitializeComponent because the callback uses the named child controls.
            // No value has been set yet, so this applies the null state and hides the control.
            OnContactChanged(this, null, Contact);
        }

        private static void OnContactChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var maxLayout = (ContactAvatar)bindable;
            if (newValue == null)
            {
                maxLayout.IsVisible = false;
                return;
            }
            var contact = (Contact)newValue;

            maxLayout.IsVisible = true;            
            maxLayout.lblInitials.Text = contact.Initials;

            if(!string.IsNullOrEmpty(contact.PictureUri))
            {
                // The Uri constructor throws on a string that is not a valid absolute URI.
                maxLayout.cachedImage.Source = new UriImageSource()
                {
                    Uri = new Uri(contact.PictureUri)
                };
            }
            else
            {
                // Clearing the source keeps a previous contact's picture from staying visible.
                maxLayout.cachedImage.Source = null;
            }

        }
    }
}
