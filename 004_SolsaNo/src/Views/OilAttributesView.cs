/*
 * Horizontal strip of images built from a string of attribute letters: each letter becomes a
 * circle image, and a warning image ends the strip. Setting OilAttributes rebuilds the strip, and
 * setting Command assigns that command to every image in it. Both reach the rebuild through the
 * OnPropertyChanged override, which dispatches on the property name. Until attributes are set, the
 * strip holds only the warning image.
 */
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class OilAttributesView : ContentView
    {
        public static readonly BindableProperty OilAttributesProperty = BindableProperty.Create(nameof(OilAttributes),
            typeof(string),
            typeof(OilAttributesView),
            null,
            BindingMode.TwoWay);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command),
            typeof(ICommand),
            typeof(OilAttributesView),
            null,
            BindingMode.TwoWay);

        private StackLayout layout;

        public string OilAttributes
        {
            get { return (string)GetValue(OilAttributesProperty); }
            set
            {
                // Skips SetValue and the rebuild when the new string equals the current one.
                if (string.Equals(OilAttributes, value)) return;
                
                SetValue(OilAttributesProperty, value);
                OnPropertyChanged();
            }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set
            {
                if (object.Equals(Command, value)) return;
                
                SetValue(CommandProperty, value);
                OnPropertyChanged();
            }
        }

        public OilAttributesView()
        {
            layout = new StackLayout();
            layout.Orientation = StackOrientation.Horizontal;
            AddWarningAttribute();
            Content = layout;
        }

        private void AddWarningAttribute()
        {
            // The warning image is always the last child and carries the fixed parameter "m".
            layout.Children.Add(new Image { CommandParameter = "m", AutomationId = "ivAttributeWarning", Source = ImageSource.FromFile("warning.png") });
        }

        private void AddAttributes()
        {
            // A null value leaves whatever images are already shown.
            if (OilAttributes == null)
                return;
            
            // Clearing also drops the old warning image, which is added again after the letters.
            layout.Children.Clear();

            // Letters are lowercased before building names. For example, "Ab" gives circle_a.png
            // with ivAttributeA, then circle_b.png with ivAttributeB. An empty string leaves only
            // the warning image.
            string lowerCaseAttributes = OilAttributes.ToLower();

            for (int i = 0; i < lowerCaseAttributes.Length; i++)
            {
                char c = lowerCaseAttributes[i];
                var image = new Image 
                { 
                    Source = ImageSource.FromFile($"circle_{c.ToString()}.png"),
                    AutomationId = $"ivAttribute{c.ToString().ToUpper()}",
                    CommandParameter = c.ToString()
                };
                layout.Children.Add(image);
            }
            
            AddWarningAttribute();
            // Every image is new after a rebuild, so the current command must be assigned again.
            AddCommand();
        }

        private void AddCommand()
        {
            if (Command == null)
                return;

            // The cast holds because only Image children are ever added.
            foreach (View view in layout.Children)
                ((Image)view).Command = (Command);
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Bindings call SetValue directly rather than the property setters, so this dispatch
            // is what reacts to bound changes.
            if (propertyName == OilAttributesProperty.PropertyName)
                AddAttributes();
            else if (propertyName == CommandProperty.PropertyName)
                AddCommand();
        }
    }
}
