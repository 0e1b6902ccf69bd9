/*
 * Kinds of content, numbered explicitly from None 0 to Contact 6.
 */
namespace SolsaNo {
    public enum ContentType {
        None = 0,
        User = 1,
        Mentor = 2,
        Oil = 3,
        Recipe = 4,
        Use = 5,
        Contact = 6
    }
}
