/*
 * Turns top-level use DTOs from the server into stored top-level use categories, adding display
 * fields from a local table. Afterwards it announces every stored category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SolsaNo.DAL.Interfaces;
using SolsaNo.DTO;
using SolsaNo.Messages;
using SolsaNo.Models;

namespace SolsaNo.Services.DownloadServices
{
    /// <summary>
    /// The server sends id, name and type; icon, check image and colour come from Constants.TopLevelUseCategories by type.
    /// </summary>
    public class TopLevelUsesDownloadService : BaseDownloadDataService<TopLevelUseCategory>
    {
        public TopLevelUsesDownloadService(ITopLevelUseCategoryDAL dal) : base(dal)
        {
        }

        /// <summary>
        /// Matches the DTO sequence type rather than the model type, because the download property
        /// holds DTOs; the name is ignored.
        /// </summary>
        public override bool IsMatch(Type type, string name)
        {
            return type == typeof(IEnumerable<TopLevelUseCategoryDtoWithId>);
        }

        protected override IEnumerable<TopLevelUseCategory> Convert(object data)
        {
            return (data as IEnumerable<TopLevelUseCategoryDtoWithId>)?.Select(dto =>
            {
                // Takes the first table entry with the same Type; when none exists, the icon,
                // check image and colour stay null. Like any Select, this runs only when the
                // result is enumerated.
                var look = Constants.TopLevelUseCategories.FirstOrDefault(x => x.Type == dto.Type);
                return new TopLevelUseCategory
                {
                    Id = dto.Id,
                    Name = dto.Name,
                    Type = dto.Type,
                    IsDeleted = dto.IsDeleted,
                    IconImageName = look?.IconImageName,
                    CheckImageName = look?.CheckImageName,
                    BorderColorHex = look?.BorderColorHex
                };
            });
        }

        protected override async Task PublishAsync()
        {
            Messenger.Instance.Publish(new TopLevelUseCategoriesUpdatedMessage(this, await dal.GetAllAsync()));
        }
    }
}
