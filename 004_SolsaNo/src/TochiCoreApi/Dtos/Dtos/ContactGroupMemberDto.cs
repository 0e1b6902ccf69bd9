using System;

namespace TochiCoreApi.Dtos.Dtos
{
    /// <summary>
    /// ContactId is the Id of a Contact.
    /// </summary>
    public class ContactGroupMemberDto
    {
        public Guid ContactId { get; set; }
    }
}
