// Stand-in for Stormlion.PhotoBrowser: Show hands the browser to the Presenter the phone stand-in sets.
using System;
using System.Collections.Generic;

namespace Stormlion.PhotoBrowser
{
    public class PhotoBrowser
    {
        static IPhotoBrowser presenter;

        public static IPhotoBrowser Presenter
        {
            get => presenter ?? throw new InvalidOperationException("no device: PhotoBrowser.Presenter is not set");
            set => presenter = value;
        }

        public List<Photo> Photos { get; set; }
        public int StartIndex { get; set; }

        public void Show()
        {
            Presenter.Show(this);
        }
    }

    public interface IPhotoBrowser
    {
        void Show(PhotoBrowser photoBrowser);
    }

    public class Photo
    {
        public string Title { get; set; }
        public string URL { get; set; }
    }
}
