/*
 * Three values, Up, Down and Remove; Up is the default zero value.
 */
namespace SolsaNo.Helpers
{
    public enum MoveDirection
    {
        Up,
        Down,
        Remove,
    }
}
