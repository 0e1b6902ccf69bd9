/*
 * Builds a fixed card layout in code: a red backdrop filling the card, a photo across most of its
 * height, a name line, a location icon and label, a row of five star images at the top right, and
 * a bold centred description near the bottom. The photo and labels are created in the constructor
 * and exposed through properties whose setters raise change notification only when a different
 * control is assigned. Nothing here sets their text or image source. Every child ignores input, so
 * gestures go to whatever contains the card.
 */
using Xamarin.Forms;

namespace SolsaNo.Views.CardStack
{
    public class CardView : ContentView
    {
        /// <summary>
        /// Holds the control, not its text; the other three properties follow the same pattern.
        /// </summary>
        private Label name;
        public Label Name
        {
            get { return name; }
            set
            {
                if (Equals(name, value))
                    return;
                name = value;
                OnPropertyChanged();
            }
        }

        private Image photo;
        public Image Photo
        {
            get { return photo; }
            set
            {
                if (Equals(photo, value))
                    return;
                photo = value;
                OnPropertyChanged();
            }
        }

        private Label location;
        public Label Location
        {
            get { return location; }
            set
            {
                if (Equals(location, value))
                    return;
                location = value;
                OnPropertyChanged();
            }
        }

        private Label description;
        public Label Description
        {
            get { return description; }
            set
            {
                if (Equals(description, value))
                    return;
                description = value;
                OnPropertyChanged();
            }
        }

        public CardView()
        {
            RelativeLayout relativeLayout = new RelativeLayout();
            
            // Red backdrop stretched to the full card by its width and height constraints.
            BoxView bg = new BoxView()
            {
                Color = Color.FromRgb(190, 0, 0),
                InputTransparent = true,
            };

            relativeLayout.Children.Add(bg,
                Constraint.Constant(0),
                Constraint.Constant(0),
                Constraint.RelativeToParent(parent => parent.Width),
                Constraint.RelativeToParent(parent => parent.Height));
            
            Photo = new Image()
            {
                InputTransparent = true,
                Aspect = Aspect.Fill
            };

            // The photo is 80% of the card's height and starts 10% of the height plus 20 down: on
            // a 300-high card it is 240 high, from y 50 to 290.
            relativeLayout.Children.Add(Photo,
                Constraint.Constant(0),
                Constraint.RelativeToParent(parent =>
                {
                    var h = parent.Height * 0.8;
                    return (parent.Height - h) / 2  + 20;
                }),
                Constraint.RelativeToParent(parent => parent.Width),
                Constraint.RelativeToParent(parent => parent.Height * 0.8));

            Name = new Label
            {
                TextColor = Color.White,
                InputTransparent = true,
                FontSize = 22
            };

            // Name line at 10,10, spanning the card's width with a fixed height of 28.
            relativeLayout.Children.Add(Name,
                Constraint.Constant(10),
                Constraint.Constant(10),
                Constraint.RelativeToParent(parent => parent.Width),
                Constraint.Constant(28));

            // The location icon sits at 10,40 at its natural size; the location label starts at x
            // 30 on the same line, beside it.
            relativeLayout.Children.Add(
                    new Image
                    {
                        Source = "location.png",
                        InputTransparent = true
                    }, 
                Constraint.Constant(10), 
                Constraint.Constant(40));

            Location = new Label
            {
                InputTransparent = true,
                TextColor = Color.White,
                FontSize = 14
            };

            relativeLayout.Children.Add(Location,
                Constraint.Constant(30),
                Constraint.Constant(40),
                Constraint.RelativeToParent(parent => parent.Width),
                Constraint.Constant(28));

            // All five stars use the same "star_on" image, and nothing here changes them after
            // they are added.
            Image[] starImages = new Image[5];
            StackLayout starLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 2,
            };

            for (int i = 0; i < 5; i++)
            {
                starImages[i] = new Image()
                {
                    Source = "star_on",
                    InputTransparent = true
                };
                starLayout.Children.Add(starImages[i]);
            }
            
            // The star row is placed 90 in from the right edge, level with the location line.
            relativeLayout.Children.Add(starLayout,
                Constraint.RelativeToParent(parent => parent.Width - 90),
                Constraint.Constant(40));

            Description = new Label()
            {
                TextColor = Color.White,
                InputTransparent = true,
                FontSize = 20,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };

            // The description sits 30 above the bottom edge with a fixed height of 40, full width,
            // with its text centred.
            relativeLayout.Children.Add(Description, 
                Constraint.Constant(0), 
                Constraint.RelativeToParent(parent => parent.Height - 30),
                Constraint.RelativeToParent(parent => parent.Width),
                Constraint.Constant(40));

            Content = relativeLayout;
        }
    }
}
