namespace TochiCoreApi.Dtos
{
    /// <summary>
    /// The user's stored preferences; ShareMessage is the mentor's sharing message.
    /// </summary>
    public class UserPreferenceDto
    {
        public string ShareMessage { get; set; }
    }
}
