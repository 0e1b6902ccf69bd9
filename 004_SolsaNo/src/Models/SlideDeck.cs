using System.Collections.Generic;

namespace SolsaNo.Models
{
    /// <summary>
    /// The slides of one slide show, in showing order.
    /// </summary>
    public class SlideDeck
    {
        public List<Slide> Slides { get; set; }
    }
}
