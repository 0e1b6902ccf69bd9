namespace TochiCoreApi.Dtos
{
    /// <summary>
    /// One of a user's interests, named by its use category.
    /// </summary>
    public class UserInterestDto
    {
        public string UseCategoryName { get; set; }
    }
}
