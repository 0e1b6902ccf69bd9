/*
 * Plain data holder pairing a Baddge value with a Count.
 */
namespace SolsaNo.Models
{
    public class BadgeCount
    {
        public int Baddge { get; set; }
        public int Count  { get; set; }
        public BadgeCount()
        { 
        }
    }
}
