/*
 * Pairs an owner's Id with a mentor code in one request object.
 */
using System;
namespace SolsaNo.DTO
{
    public class ContactFromMentorCodeDto
    {
        public Guid OwnerId {get;set;}
        public string MentorCode {get;set;}
    }
}
