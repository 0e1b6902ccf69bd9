namespace TochiCoreApi.Dtos
{
    /// <summary>
    /// UserId is a string here, like UpdateMentorCodeDto.UserId.
    /// </summary>
    public class ConnectToMentorDto
    {
        public string UserId { get; set; }
        public string MentorCode { get; set; }
    }
}
