/*
 * User profile with name parts and a picture URI, identified by BaseModel's Id.
 */
using Newtonsoft.Json;

namespace BravoTix.Common.Models
{
    public class User : BaseModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PictureUri { get; set; }
    }
}
