/*
 * Builds a dilution chart in code by adding labels and strips to the grid declared in the XAML.
 * Each carrier-oil volume gets three rows in a row: a caption, a shaded strip that carries the
 * percentage headings, and a row of drop counts. Each drop count is the percentage's base number
 * times the volume index plus one. The Create methods only build and style each view, and the
 * constructor places them in rows and columns.
 */
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolsaNo.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RollerBottleDilution : ContentView {
        /// <summary>
        /// Headings and values are paired by index, so both lists must keep six entries in the same
        /// order, because the inner loop reads six from each.
        /// </summary>
        List<string> tableHeader = new List<string>() { "1%", "2%", "3%", "5%", "10%", "25%" };

        List<int> tableValue = new List<int>() { 1, 2, 3, 5, 10, 25 };

        /// <summary>
        /// The number of blocks follows this list's length, one caption per block.
        /// </summary>
        List<string> headerData = new List<string>() { "Drops of EO for 1 tsp (5ml; 1/6 oz.) carrier oil", "Drops of EO for 2 tsp (10ml; 1/3 oz.) carrier oil",
             "Drops of EO for 3 tsp (15ml; 1/2 oz.) carrier oil", "Drops of EO for 4 tsp (20ml; 2/3 oz.) carrier oil", "Drops of EO for 5 tsp (25ml; 5/6 oz.) carrier oil",
             "Drops of EO for 6 tsp (30ml; 1 oz.) carrier oil" };

        public RollerBottleDilution() {
            // This must run first so the grid from the XAML exists before children are added to
            // it.
            InitializeComponent();

            var count = headerData.Count;

            // i steps by 3, so block n starts at row 3n.
            for (int i = 0; i < count * 3; i += 3) {
                var condition = i / 3;

                var headerDataLabel = CreateHeaderDataLabel(headerData[condition]);
                headerDataLabel.SetValue(Grid.RowProperty, i);
                headerDataLabel.SetValue(Grid.ColumnSpanProperty, 8);


                var boxView = CreateBoxView();
                // The strip shares row i + 1 with the percentage headings, which are added after
                // it and so draw on top of it.
                boxView.SetValue(Grid.RowProperty, i + 1);
                boxView.SetValue(Grid.ColumnSpanProperty, 8);

                grid.Children.Add(headerDataLabel);
                grid.Children.Add(boxView);

                for (int j = 0; j < 6; j++) {
                    var tableHeaderLabel = CreateTableHeaderLabel(tableHeader[j]);
                    tableHeaderLabel.SetValue(Grid.RowProperty, i + 1);
                    // Headings and values fill columns 1 to 6, so columns 0 and 7 of the
                    // eight-column span stay empty.
                    tableHeaderLabel.SetValue(Grid.ColumnProperty, j + 1);

                    // For example, 3% for 2 tsp (condition 1) gives 3 * 2 = 6 drops.
                    var valueLabel = CreateValueLabel((tableValue[j] * (condition + 1)).ToString());
                    valueLabel.SetValue(Grid.RowProperty, i + 2);
                    valueLabel.SetValue(Grid.ColumnProperty, j + 1);

                    grid.Children.Add(tableHeaderLabel);
                    grid.Children.Add(valueLabel);
                }
            }
        }

        Label CreateTableHeaderLabel(string text) {
            return new Label() {
                Text = text,
                TextColor = Color.FromHex("#979797"),
                FontSize = 13,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
        }

        Label CreateValueLabel(string text) {
            return new Label() {
                Text = text,
                TextColor = Color.FromHex("#3BD4AE"),
                FontSize = 13,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
        }

        Label CreateHeaderDataLabel(string text) {
            return new Label() {
                Text = text,
                TextColor = Color.FromHex("#808080"),
                FontSize = 15,
                Margin = new Thickness(10, 15),
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
        }

        /// <summary>
        /// The strip has no text; its fixed height sets the shaded band behind the heading row.
        /// </summary>
        BoxView CreateBoxView() {
            return new BoxView() {
                BackgroundColor = Color.FromHex("F1F1F1"),
                HeightRequest = 30
            };
        }
    }
}
