namespace SolsaNo.Views
{
    /// <summary>
    /// A rounded button with a one-point border; the style classes set its colours.
    /// </summary>
    public class FramedButton : Button
    {
        public FramedButton()
        {
            BorderWidth = 1;
            CornerRadius = 15;
            Padding = new Xamarin.Forms.Thickness(15, 0);
        }
    }
}
