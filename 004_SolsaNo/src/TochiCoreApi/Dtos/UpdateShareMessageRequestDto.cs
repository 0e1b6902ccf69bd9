/*
 * Request body that carries a new ShareMessage text to be stored.
 */
namespace TochiCoreApi.Dtos
{
    public class UpdateShareMessageRequestDto
    {
        public string ShareMessage { get; set; }
    }
}
