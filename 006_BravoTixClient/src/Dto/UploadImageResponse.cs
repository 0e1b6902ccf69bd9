namespace BelriviaResourceServer.Dtos
{
    /// <summary>
    /// Answer of the resource server to an upload: where the stored image is served.
    /// </summary>
    public class UploadImageResponse
    {
        public string Url { get; set; }
    }
}
