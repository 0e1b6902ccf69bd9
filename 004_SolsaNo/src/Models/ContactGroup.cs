/*
 * A contact group built on ContactGroupDto. Clone gives the copy its own Members collection,
 * though the member items stay shared. The explicit IDatabaseModel.Id forwards to the inherited
 * Id.
 */
using System;
using System.Linq;
using SolsaNo.Models.Interfaces;
using TochiCoreApi.Dtos.Dtos;

namespace SolsaNo.Models
{
    public class ContactGroup : ContactGroupDto, IDatabaseModel
    {
        #region Methods

        public ContactGroup Clone()
        {
            var clone = (ContactGroup)MemberwiseClone();
            clone.Members = clone.Members.ToList();
            return clone;
        }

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
