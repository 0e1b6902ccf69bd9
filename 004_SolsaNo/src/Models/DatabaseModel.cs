/*
 * Common base for stored models: an Id, creation and modification times, and soft-deletion fields.
 * Modified and deleted times stay null until they are set.
 */
using System;
using SolsaNo.Models.Interfaces;

namespace SolsaNo.Models
{
    public class DatabaseModel : IDatabaseModel
    {
        #region Properties

        public Guid Id { get; set; }

        public DateTimeOffset DateCreated { get; set; }

        public DateTimeOffset? DateModified { get; set; }

        public DateTimeOffset? DeletedTime { get; set; }

        public bool IsDeleted { get; set; }

        #endregion
    }
}
