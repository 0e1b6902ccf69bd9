namespace SolsaNo
{
    /// <summary>
    /// Purchase tiers from None (0) through UnlimitedRecipes to Mentor (2).
    /// </summary>
    public enum PurchaseLevel
    {
        None,
        UnlimitedRecipes,
        Mentor
    }
}
