/*
 * Two ways of listing contacts: all together, or by group.
 */
namespace SolsaNo
{
    public enum ContactView
    {
        All,
        Groups
    }
}
