namespace SolsaNo.Models
{
    /// <summary>
    /// ImageUrl may be an image name such as tutorial_slide1 rather than a full URL.
    /// </summary>
    public class Slide
    {
        public string ImageUrl { get; set; }
    }
}
