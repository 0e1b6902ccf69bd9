/*
 * Message carrying the updated list of top-level use categories. The property stays settable and
 * holds the sender's List instance, not a copy.
 */
using SolsaNo.Models;
using System.Collections.Generic;

namespace SolsaNo.Messages
{
    public class TopLevelUseCategoriesUpdatedMessage : MvxMessage
    {
        public List<TopLevelUseCategory> UseCategories { get; set; }

        public TopLevelUseCategoriesUpdatedMessage(object sender, List<TopLevelUseCategory> topLevelUseCategories) : base(sender)
        {
            UseCategories = topLevelUseCategories;
        }
    }
}
