/*
 * Three approval states; Pending, listed first, is the default value 0.
 */
namespace SolsaNo
{
    public enum ApprovalStatus
    {
        Pending,
        Approved,
        Denied
    }
}
