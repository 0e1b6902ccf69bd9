/*
 * Links an oil to a use category by id. It holds both navigation objects and an Order ranking.
 */
using System;

namespace SolsaNo.Models
{
    public class OilTopUses : DatabaseModel
    {
        public Guid OilId { get; set; }

        public Guid UseCategoryId { get; set; }

        public UseCategory UseCategory { get; set; }

        public TopUsesType Order { get; set; }

        public Oil Oil { get; set; }
    }
}
