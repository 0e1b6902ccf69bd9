/*
 * Carries the list of users to add as members of a new channel.
 */
using System.Collections.Generic;
using BravoTix.Common.Models;

namespace BravoTix.Common.Dtos
{
    public class CreateChannelDto
    {
        public List<User> Members { get; set; }
    }
}
