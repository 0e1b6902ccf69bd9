/*
 * Shows a person's picture over a circle with their initials, sized from the control's width and
 * height requests. Setting Person runs OnPersonChanged, which moves the PropertyChanged
 * subscription from the old person to the new one and fills in the text and image. Later
 * PictureUri changes update only the image.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using SolsaNo.Extensions;
using SolsaNo.Models.Interfaces;
using Xamarin.Forms;

namespace SolsaNo.Views
{
	public partial class ProfilePicture : AbsoluteLayout
	{
		public static BindableProperty PersonProperty = BindableProperty.Create(
			propertyName: nameof(Person),
			returnType: typeof(IPerson),
			declaringType: typeof(ProfilePicture),
			defaultValue: null,
			defaultBindingMode: BindingMode.OneWay,
			propertyChanged: OnPersonChanged);

		private View _topView;

		public ProfilePicture()
		{
			this.InitializeComponent();
			// This comes after InitializeComponent because the circle and image only exist once
			// the markup has loaded.
			SetSizes();
		}

		public View TopView
		{
			get => _topView;
			set
			{
				if (Equals(_topView, value))
				{
					return;
				}
				_topView = value;
				OnPropertyChanged(nameof(TopView));
				// Each new, unequal value is appended to Children; the earlier view stays.
				Children.Add(this._topView);
			}
		}

		public IPerson Person
		{
			get => (IPerson)this.GetValue(PersonProperty);
			set
			{
				if (Equals(Person, value))
				{
					return;
				}
				this.SetValue(PersonProperty, value);
				OnPropertyChanged(nameof(Person));
			}
		}

		private static void OnPersonChanged(BindableObject bindable, object oldValue, object newValue)
		{
			ProfilePicture view = (ProfilePicture)bindable;
			var person = newValue as IPerson;

			if (oldValue is INotifyPropertyChanged oldPerson)
			{
				oldPerson.PropertyChanged -= view.OnPersonsPropertyChanged;
			}
			if (newValue is INotifyPropertyChanged newPerson)
			{
				newPerson.PropertyChanged += view.OnPersonsPropertyChanged;
			}
			// A null new person leaves the previous initials and image in place.
			if (person != null)
			{
				view.circle.Text = person.GetInitials();
				// Stored picture bytes win over PictureUri. The factory wraps a fresh MemoryStream
				// each time it is called.
				if (newValue is ILocalContact contact && contact.PictureStream != null)
				{
					view.image.Source = ImageSource.FromStream(()=>new MemoryStream(contact.PictureStream));
				}
				else
				{
					view.image.Source = person.PictureUri;
				}
			}
		}

		private void OnPersonsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(IPerson.PictureUri))
			{
				image.Source = ((IPerson)sender)?.PictureUri;
			}
		}

		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);
			// Only changes to the width or height request resize the children.
			if (propertyName == WidthRequestProperty.PropertyName || propertyName == HeightRequestProperty.PropertyName)
			{
				SetSizes();
			}
		}

		private void SetSizes()
		{
			// The initials font is 40% of the height request, so a height of 50 gives a font size
			// of 20.
			circle.FontSize = HeightRequest * 0.4;
			this.circle.WidthRequest = WidthRequest;
			this.circle.HeightRequest = HeightRequest;
			this.image.WidthRequest = WidthRequest;
			this.image.HeightRequest = HeightRequest;
		}
	}
}
