/*
 * A vote as a signed number: Up 1, Neutral 0, Down -1; casting to int gives that sign.
 */
namespace SolsaNo
{
    public enum Vote
    {
        Up = 1,
        Neutral = 0,
        Down = -1
    }
}
