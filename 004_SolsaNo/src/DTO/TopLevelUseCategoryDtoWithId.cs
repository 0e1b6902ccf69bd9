using System;

namespace SolsaNo.DTO
{
    /// <summary>
    /// A top-level use as the server sends it; stored as a TopLevelUseCategory.
    /// </summary>
    public class TopLevelUseCategoryDtoWithId
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public TopLevelUseCategoryType Type { get; set; }
        public bool IsDeleted { get; set; }
    }
}
