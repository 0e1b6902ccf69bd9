using System;

namespace TochiCoreApi.Dtos
{
    /// <summary>
    /// One use of an oil, with how the oil is applied for that use.
    /// </summary>
    public class OilTopUsesDto
    {
        public Guid UseCategoryId { get; set; }
        public bool Aromatic { get; set; }
        public bool Topical { get; set; }
        public bool Internal { get; set; }
    }
}
