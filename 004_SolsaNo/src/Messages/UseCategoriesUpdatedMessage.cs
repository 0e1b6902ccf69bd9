/*
 * Message carrying the updated use category list. UseCategories is set once in the constructor,
 * but the list itself stays mutable.
 */
using SolsaNo.Models;
using System.Collections.Generic;

namespace SolsaNo.Messages
{
    public class UseCategoriesUpdatedMessage : MvxMessage
    {
        public UseCategoriesUpdatedMessage(object sender, List<UseCategory> useCategories) : base(sender)
        {
            UseCategories = useCategories;
        }

        public List<UseCategory> UseCategories { get; }
    }
}
