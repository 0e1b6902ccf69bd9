namespace TochiCoreApi.Dtos
{
    /// <summary>
    /// A use the user asks to have added.
    /// </summary>
    public class SuggestUseCategoryRequestDto
    {
        public string Name { get; set; }
    }
}
