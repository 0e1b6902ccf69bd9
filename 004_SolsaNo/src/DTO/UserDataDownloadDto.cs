/*
 * Bundles one user's data into one object: profile, mentor, contacts, contact groups, own recipes
 * and favorite recipes.
 */
using SolsaNo.Models;
using System.Collections.Generic;

namespace SolsaNo.DTO
{
    public class UserDataDownloadDto
    {
        public User User { get; set; }
        public Mentor Mentor { get; set; }
        public IEnumerable<Contact> Contacts { get; set; }
        public IEnumerable<ContactGroup> ContactGroups { get; set; }
        public IEnumerable<Recipe> MyRecipes { get; set; }
        public IEnumerable<Recipe> FavoriteRecipes { get; set; }
    }
}
