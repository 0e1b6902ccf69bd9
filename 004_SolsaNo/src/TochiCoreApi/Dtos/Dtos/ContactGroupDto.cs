/*
 * Carries a contact group by id and name, with its members as contact references.
 */
using System;
using System.Collections.Generic;

namespace TochiCoreApi.Dtos.Dtos
{
    /// <summary>
    /// Members starts empty, never null.
    /// </summary>
    public class ContactGroupDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public List<ContactGroupMemberDto> Members { get; set; } = new List<ContactGroupMemberDto>();
    }
}
