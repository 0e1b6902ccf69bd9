namespace SolsaNo.Models
{
    /// <summary>
    /// Only named by RawOilDto; no code reads its fields.
    /// </summary>
    public class UserFavoriteRecipe
    {
    }
}
