/*
 * Draws one outlined circle per page in a horizontal row and marks the circle at CurrentPage by
 * setting its Color to white. The propertyChanged callbacks do the work. A new PageCount grows or
 * trims the row and then reapplies the highlight. A new CurrentPage clears the circle at the old
 * index before marking the circle at the new one.
 */
using System;
using Xamarin.Forms;

namespace SolsaNo.Views
{
    public class PageIndicator : StackLayout
    {
        public static BindableProperty PageCountProperty = BindableProperty.Create(
            nameof(PageCount),
            typeof(int),
            typeof(PageIndicator),
            defaultValue: 0,
            propertyChanged: OnPageCountChanged);

        public int PageCount
        {
            get => (int)GetValue(PageCountProperty);
            set
            {
                if (PageCount == value)
                    return;

                SetValue(PageCountProperty, value);
                OnPropertyChanged();
            }
        }

        public static BindableProperty CurrentPageProperty = BindableProperty.Create(
            nameof(CurrentPage),
            typeof(int),
            typeof(PageIndicator),
            defaultValue: 0,
            propertyChanged: OnCurrentPageChanged);

        public int CurrentPage
        {
            get => (int)GetValue(CurrentPageProperty);
            set
            {
                if (CurrentPage == value)
                    return;

                SetValue(CurrentPageProperty, value);
                OnPropertyChanged();
            }
        }

        public PageIndicator()
        {
            this.Orientation = StackOrientation.Horizontal;
        }

        private static void OnPageCountChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var us = (PageIndicator)bindable;

            // Starting one below the child count appends PageCount - Count + 1 circles, e.g. 0
            // children and PageCount 3 gives four; the while loop below removes the surplus so
            // exactly PageCount remain.
            for (var i = us.Children.Count - 1; i < us.PageCount; i++)
            {
                var box = new Circle
                {
                    BackgroundColor = Color.Transparent,
                    StrokeColor = Color.White,
                    StrokeWidth = 2,
                    HeightRequest = 10,
                    WidthRequest = 10
                };

                us.Children.Add(box);
            }

            while (us.Children.Count > us.PageCount)
            {
                us.Children.RemoveAt(us.Children.Count - 1);
            }

            // Passing the current page as both old and new value re-marks it, so the highlight
            // matches the rebuilt row.
            OnCurrentPageChanged(bindable, us.CurrentPage, us.CurrentPage);
        }

        private static void OnCurrentPageChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var us = (PageIndicator)bindable;

            var oldIndex = (int)oldValue;
            // These bounds checks skip indexes beyond the row, such as an old page whose circle
            // was removed by a smaller PageCount.
            if (oldIndex < us.Children.Count)
            {
                var oldLabel = (Circle)us.Children[oldIndex];
                oldLabel.Color = Color.Transparent;
            }

            if (us.CurrentPage < us.Children.Count)
            {
                var newLabel = (Circle)us.Children[us.CurrentPage];
                newLabel.Color = Color.White;
            }
        }
    }
}
