/*
 * Fills app-wide resources; styles read earlier keys, so adding order matters.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace SolsaNo
{
    public partial class App : Xamarin.Forms.Application, BranchXamarinSDK.IBranchBUOSessionInterface
    {
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            this.Resources = resources;

            resources.Add("PrimaryColor", new Color(0.20000000298023224, 0.8352941274642944, 0.6784313917160034, 1.0));
            resources.Add("PrimaryHeaderColor", new Color(0.45490196347236633, 0.7450980544090271, 0.7764706015586853, 1.0));
            resources.Add("AccentColor", new Color(0.7450980544090271, 0.5843137502670288, 0.95686274766922, 1.0));
            resources.Add("TextColor", new Color(0.4588235318660736, 0.4588235318660736, 0.4588235318660736, 1.0));
            resources.Add("ClearButtonBorderColor", new Color(0.7450980544090271, 0.5843137502670288, 0.95686274766922, 1.0));
            resources.Add("PageBackgroundColor", new Color(0.9803921580314636, 0.9843137264251709, 0.9882352948188782, 1.0));
            resources.Add("NewPageBackgroundColor", new Color(1.0, 1.0, 1.0, 1.0));
            resources.Add("ChatPicBorderColor", new Color(0.800000011920929, 0.800000011920929, 0.800000011920929, 1.0));
            resources.Add("SearchBarBorderColor", new Color(0.8980392217636108, 0.8980392217636108, 0.8980392217636108, 1.0));
            resources.Add("WarningColor", new Color(0.9882352948188782, 0.5529412031173706, 0.6196078658103943, 1.0));
            resources.Add("SeperatorColor", new Color(0.7372549176216125, 0.7450980544090271, 0.7529411911964417, 1.0));
            resources.Add("GreyButtonColor", new Color(0.7764706015586853, 0.7764706015586853, 0.7764706015586853, 1.0));
            resources.Add("DarkGreyButtonColor", new Color(0.5921568870544434, 0.5921568870544434, 0.5921568870544434, 1.0));
            resources.Add("RedButtonColor", new Color(1.0, 0.5607843399047852, 0.6235294342041016, 1.0));
            resources.Add("SideMenuBackgroundColor", new Color(0.2666666805744171, 0.27843138575553894, 0.2862745225429535, 1.0));
            resources.Add("ChatFontName", "Open Sans");
            resources.Add("ChatFontSize", 15.0);
            resources.Add("GroupHeaderColor", new Color(0.9490196108818054, 0.9490196108818054, 0.9490196108818054, 1.0));

            var listViewSeperatorColor = new OnPlatform<Color>();
            listViewSeperatorColor.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = "#F6F6F8" });
            listViewSeperatorColor.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = "#EAECED" });
            resources.Add("ListViewSeperatorColor", listViewSeperatorColor);

            resources.Add("AromaticColor", new Color(0.6117647290229797, 0.7176470756530762, 0.7058823704719543, 1.0));
            resources.Add("TopicalColor", new Color(0.9176470637321472, 0.6784313917160034, 0.5137255191802979, 1.0));
            resources.Add("InternalColor", new Color(0.6274510025978088, 0.8470588326454163, 0.6274510025978088, 1.0));
            resources.Add("NeatColor", new Color(0.3490196168422699, 0.7450980544090271, 0.8078431487083435, 1.0));
            resources.Add("SensitiveColor", new Color(0.8470588326454163, 0.7450980544090271, 0.9647058844566345, 1.0));
            resources.Add("DiluteColor", new Color(1.0, 0.5607843399047852, 0.6235294342041016, 1.0));
            resources.Add("HomeButtonWidth", 175.0);
            resources.Add("HorizontalMargin", 10.0);
            resources.Add("RegularFontSize", 13.0);
            resources.Add("TopPadded", new Thickness(0.0, 40.0, 0.0, 0.0));
            resources.Add("EndToEndThickness", new Thickness(20.0, 0.0));
            resources.Add("EditContactCellThickness", new Thickness(0.0, 5.0));
            resources.Add("PlaceholderColor", new Color(0.9019607901573181, 0.9058823585510254, 0.9098039269447327, 1.0));
            resources.Add("RegularTypeface", "OpenSans-Regular");
            resources.Add("LightTypeface", "OpenSans-Light");
            resources.Add("SemiboldTypeface", "OpenSans-Semibold");
            resources.Add("BoldTypeface", "OpenSans-Bold");
            resources.Add("ItalicTypeface", "OpenSans-Italic");

            resources.Add(new Style(typeof(StackLayout))
            {
                Class = "Padded",
                Setters = { new Setter { Property = Layout.PaddingProperty, Value = new Thickness(10.0, 0.0) } }
            });

            resources.Add("BaseLabelStyle", new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.TextColorProperty, Value = resources["TextColor"] },
                    new Setter { Property = Label.FontSizeProperty, Value = 13.0 },
                    new Setter { Property = Label.FontFamilyProperty, Value = resources["RegularTypeface"] }
                }
            });

            resources.Add(new Style(typeof(Label))
            {
                BasedOn = (Style)resources["BaseLabelStyle"]
            });

            resources.Add(new Style(typeof(Label))
            {
                Class = "Warning",
                BasedOn = (Style)resources["BaseLabelStyle"],
                Setters = { new Setter { Property = Label.TextColorProperty, Value = resources["WarningColor"] } }
            });

            resources.Add(new Style(typeof(Label))
            {
                Class = "EndToEnd",
                BasedOn = (Style)resources["BaseLabelStyle"],
                Setters = { new Setter { Property = View.MarginProperty, Value = resources["EndToEndThickness"] } }
            });

            resources.Add("baseButtonStyle", new Style(typeof(Views.Button))
            {
                Setters =
                {
                    new Setter { Property = Views.Button.TextColorProperty, Value = Color.White },
                    new Setter { Property = Views.Button.FontSizeProperty, Value = resources["RegularFontSize"] },
                    new Setter { Property = Views.Button.FontFamilyProperty, Value = resources["BoldTypeface"] },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 30.0 }
                }
            });

            resources.Add(new Style(typeof(Views.Button))
            {
                BasedOn = (Style)resources["baseButtonStyle"],
                Setters =
                {
                    new Setter { Property = Views.Button.BorderColorProperty, Value = resources["PrimaryColor"] },
                    new Setter { Property = Views.Button.BackgroundColorProperty, Value = resources["PrimaryColor"] }
                }
            });

            resources.Add(new Style(typeof(Views.Button))
            {
                Class = "Grey",
                BasedOn = (Style)resources["baseButtonStyle"],
                Setters =
                {
                    new Setter { Property = Views.Button.BorderColorProperty, Value = resources["GreyButtonColor"] },
                    new Setter { Property = Views.Button.BackgroundColorProperty, Value = resources["GreyButtonColor"] }
                }
            });

            resources.Add(new Style(typeof(Views.Button))
            {
                Class = "DarkGrey",
                BasedOn = (Style)resources["baseButtonStyle"],
                Setters =
                {
                    new Setter { Property = Views.Button.BorderColorProperty, Value = resources["DarkGreyButtonColor"] },
                    new Setter { Property = Views.Button.BackgroundColorProperty, Value = resources["DarkGreyButtonColor"] }
                }
            });

            resources.Add(new Style(typeof(Views.Button))
            {
                Class = "Red",
                BasedOn = (Style)resources["baseButtonStyle"],
                Setters =
                {
                    new Setter { Property = Views.Button.BorderColorProperty, Value = resources["RedButtonColor"] },
                    new Setter { Property = Views.Button.BackgroundColorProperty, Value = resources["RedButtonColor"] }
                }
            });

            resources.Add(new Style(typeof(Views.ClearButton))
            {
                Setters =
                {
                    new Setter { Property = Views.Button.TextColorProperty, Value = resources["ClearButtonBorderColor"] },
                    new Setter { Property = Views.Button.BorderColorProperty, Value = resources["ClearButtonBorderColor"] },
                    new Setter { Property = Views.Button.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = Views.Button.FontSizeProperty, Value = resources["RegularFontSize"] },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 30.0 }
                }
            });

            resources.Add(new Style(typeof(Views.FramedButton))
            {
                Class = "Clear",
                Setters =
                {
                    new Setter { Property = Views.FramedButton.TextColorProperty, Value = resources["ClearButtonBorderColor"] },
                    new Setter { Property = Views.FramedButton.BorderColorProperty, Value = resources["ClearButtonBorderColor"] },
                    new Setter { Property = Views.FramedButton.BackgroundColorProperty, Value = Color.White },
                    new Setter { Property = Views.FramedButton.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = Views.FramedButton.FontSizeProperty, Value = resources["RegularFontSize"] },
                    new Setter { Property = Views.FramedButton.HeightRequestProperty, Value = 30.0 }
                }
            });

            resources.Add(new Style(typeof(Views.FramedButton))
            {
                Class = "Accent",
                Setters =
                {
                    new Setter { Property = Views.FramedButton.TextColorProperty, Value = Color.White },
                    new Setter { Property = Views.FramedButton.BorderColorProperty, Value = resources["ClearButtonBorderColor"] },
                    new Setter { Property = Views.FramedButton.BackgroundColorProperty, Value = resources["ClearButtonBorderColor"] },
                    new Setter { Property = Views.FramedButton.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter { Property = Views.FramedButton.FontSizeProperty, Value = resources["RegularFontSize"] },
                    new Setter { Property = Views.FramedButton.HeightRequestProperty, Value = 30.0 }
                }
            });

            resources.Add(new Style(typeof(Views.Button))
            {
                Class = "AccentButton",
                Setters =
                {
                    new Setter { Property = Views.Button.BorderColorProperty, Value = resources["AccentColor"] },
                    new Setter { Property = Views.Button.BackgroundColorProperty, Value = resources["AccentColor"] },
                    new Setter { Property = Views.Button.TextColorProperty, Value = Color.White },
                    new Setter { Property = Views.Button.FontSizeProperty, Value = resources["RegularFontSize"] },
                    new Setter { Property = Views.Button.FontFamilyProperty, Value = resources["BoldTypeface"] },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 30.0 }
                }
            });

            resources.Add(new Style(typeof(Views.Button))
            {
                Class = "Link",
                Setters =
                {
                    new Setter { Property = Views.Button.BorderColorProperty, Value = Color.Transparent },
                    new Setter { Property = Views.Button.BackgroundColorProperty, Value = Color.Transparent },
                    new Setter { Property = Views.Button.TextColorProperty, Value = resources["TextColor"] },
                    new Setter { Property = Views.Button.FontSizeProperty, Value = resources["RegularFontSize"] },
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 30.0 }
                }
            });

            resources.Add(new Style(typeof(Xamarin.Forms.Button))
            {
                Class = "Link",
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = new Color(0.0, 0.0, 0.0, 0.0) },
                    new Setter { Property = Xamarin.Forms.Button.FontSizeProperty, Value = resources["RegularFontSize"] }
                }
            });

            resources.Add(new Style(typeof(ContentPage))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = resources["PageBackgroundColor"] },
                    new Setter { Property = NavigationPage.BarBackgroundColorProperty, Value = resources["PrimaryColor"] },
                    new Setter { Property = NavigationPage.BarTextColorProperty, Value = Color.White }
                }
            });

            resources.Add(new Style(typeof(NavigationPage))
            {
                ApplyToDerivedTypes = true,
                Setters =
                {
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = resources["PageBackgroundColor"] },
                    new Setter { Property = NavigationPage.BarBackgroundColorProperty, Value = resources["PrimaryColor"] },
                    new Setter { Property = NavigationPage.BarTextColorProperty, Value = Color.White }
                }
            });

            resources.Add(new Style(typeof(ImageCell))
            {
                Setters = { new Setter { Property = TextCell.TextColorProperty, Value = resources["TextColor"] } }
            });

            resources.Add(new Style(typeof(Xamarin.Forms.ListView))
            {
                Setters = { new Setter { Property = Xamarin.Forms.ListView.SeparatorColorProperty, Value = resources["ListViewSeperatorColor"] } }
            });

            resources.Add(new Style(typeof(Views.ListView))
            {
                Setters = { new Setter { Property = Xamarin.Forms.ListView.SeparatorColorProperty, Value = resources["ListViewSeperatorColor"] } }
            });

            resources.Add(new Style(typeof(Views.FloatingEntry))
            {
                Setters = { new Setter { Property = View.MarginProperty, Value = resources["EndToEndThickness"] } }
            });

            resources.Add(new Style(typeof(StackLayout))
            {
                Class = "Content",
                Setters =
                {
                    new Setter { Property = View.MarginProperty, Value = resources["TopPadded"] },
                    new Setter { Property = StackLayout.SpacingProperty, Value = 20.0 }
                }
            });

            resources.Add(new Style(typeof(BoxView))
            {
                Class = "HorizontalSeperator",
                Setters =
                {
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 1.0 },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = resources["SeperatorColor"] }
                }
            });

            resources.Add(new Style(typeof(BoxView))
            {
                Class = "MenuHorizontalSeperator",
                Setters =
                {
                    new Setter { Property = VisualElement.HeightRequestProperty, Value = 1.0 },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Fill },
                    new Setter { Property = VisualElement.BackgroundColorProperty, Value = new Color(0.4000000059604645, 0.4000000059604645, 0.4000000059604645, 1.0) }
                }
            });

            resources.Add(new Style(typeof(Label))
            {
                Class = "BigAndBold",
                Setters =
                {
                    new Setter { Property = Label.FontFamilyProperty, Value = resources["BoldTypeface"] },
                    new Setter { Property = Label.FontSizeProperty, Value = 20.0 },
                    new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center },
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.WordWrap }
                }
            });

            resources.Add(new Style(typeof(Editor))
            {
                Setters =
                {
                    new Setter { Property = Editor.TextColorProperty, Value = resources["TextColor"] },
                    new Setter { Property = Editor.FontSizeProperty, Value = resources["RegularFontSize"] }
                }
            });

            resources.Add("InverseConverter", new Converters.InverseBooleanConverter());
            resources.Add("PersonConverter", new Converters.PersonConverter());
            resources.Add("SearchTemplateSelector", new Views.SearchTemplateSelector());
            resources.Add("NullVisibilityConverter", new Converters.NullVisibilityConverter());

            var inverseVisibilityConverter = new Converters.ConverterGroup();
            inverseVisibilityConverter.Add(new Converters.NullVisibilityConverter());
            inverseVisibilityConverter.Add(new Converters.InverseBooleanConverter());
            resources.Add("InverseVisibilityConverter", inverseVisibilityConverter);

            this.Resources = resources;
        }
    }
}
