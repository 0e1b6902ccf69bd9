/*
 * An FAQ category built on FaqCategoryDto that adds the storage timestamps, a deletion flag and an
 * Order value. The explicit IDatabaseModel.Id reads and writes the inherited Id.
 */
using System;
using SolsaNo.Models.Interfaces;
using TochiCoreApi.Dtos;

namespace SolsaNo.Models
{
    public class FAQ : FaqCategoryDto, IDatabaseModel
    {
        #region Properties

        public DateTimeOffset DateCreated { get; set; }

        public DateTimeOffset? DateModified { get; set; }

        public DateTimeOffset? DeletedTime { get; set; }

        public bool IsDeleted { get; set; }

        public int Order { get; set; }

        #endregion

        #region Explicit Interface Implementations

        Guid IDatabaseModel.Id
        {
            set => Id = value;
            get => Id;
        }

        #endregion
    }
}
