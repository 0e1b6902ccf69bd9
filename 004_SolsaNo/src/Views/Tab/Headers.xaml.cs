/*
 * Lays out tab headers side by side and recolors one header at a time by child index. The selected
 * header gets SelectedColor and the others get the application's "TextColor" resource. Children
 * that don't implement IHeader are skipped silently.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views.Tab
{
    public class Headers : StackLayout, IChildGroup
    {
        public static readonly BindableProperty SelectedColorProperty = BindableProperty.Create(nameof(SelectedColor), typeof(Color), typeof(Layout), defaultValue: Color.Default);
        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set {
                // Returns early on an unchanged value, so no change notification is raised.
                if (SelectedColor == value)
                {
                    return;
                }
                SetValue(SelectedColorProperty, value);
                OnPropertyChanged(nameof(SelectedColor));
            }
        }

        
        public Headers()
        {
            Orientation = StackOrientation.Horizontal;
        }
        
        public void UpdateSelectedUI(int childIndex)
        {
            CheckIndexParam(childIndex);
            (Children[childIndex] as IHeader)?.UpdateUI(SelectedColor);
        }

        public void UpdateDefaultUI(int childIndex)
        {
            // The resource is read on every call, so a changed "TextColor" applies from the next
            // update.
            CheckIndexParam(childIndex);
            (Children[childIndex] as IHeader)?.UpdateUI((Color)Application.Current.Resources["TextColor"]);
        }

        private void CheckIndexParam(int childIndex)
        {
            // With three children, index 3 throws here.
            if (childIndex >= Children.Count)
            {
                throw new ArgumentOutOfRangeException("Index is > than Children.");
            }
        }
        
    }
}
