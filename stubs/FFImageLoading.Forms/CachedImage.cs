// Stand-in for FFImageLoading.Forms' CachedImage: a Forms Image whose platform loads Source.
using System;
using System.Collections.Generic;
using System.IO;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public bool DownsampleToViewSize { get; set; }

        public List<ITransformation> Transformations { get; } = new List<ITransformation>();

        // Raised by the platform when loading Source fails.
        public event EventHandler<ErrorEventArgs> Error;

        // Signals Source again, so the platform loads it anew.
        public void ReloadImage()
        {
            OnPropertyChanged(SourceProperty.PropertyName);
        }
    }
}
