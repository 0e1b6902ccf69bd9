namespace SolsaNo
{
    /// <summary>
    /// No explicit values, so AllUses is 0; the order is that of Constants.TopLevelUseCategories.
    /// </summary>
    public enum TopLevelUseCategoryType
    {
        AllUses,
        CleaningGardenPets,
        CookingHome,
        EmotionsEnergyMind,
        Animals,
        FemaleHealthBeingAFemale,
        WeightRelease,
        SkinCareBeautifyBehavior,
        SportsFitness,
        BabiesChildren,
        ElderField,
        MaleHealthBeingAMale,
        PregnancyBreastfeedingChildBirth
    }
}
