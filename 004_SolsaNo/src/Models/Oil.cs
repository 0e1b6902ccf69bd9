/*
 * An oil record that is stored as a DatabaseModel and used as an ICategory. Separate boolean flags
 * describe how the oil may be applied, and its uses are grouped into primary, secondary and other
 * lists of OilTopUsesDto. Descriptive text is held in plain and markdown forms. The class holds
 * data only.
 */
using System.Collections.Generic;
using SolsaNo.Models.Interfaces;
using TochiCoreApi.Dtos;

namespace SolsaNo.Models
{
	public class Oil : DatabaseModel, ICategory
	{
		#region Properties

		public string Name { get; set; }

		public string LatinName { get; set; }

		public string Description { get; set; }

		public string DescriptionMarkdown { get; set; }

		public string Image { get; set; }

		public bool Aromatic { get; set; }

		public bool Topical { get; set; }

		public bool Neat { get; set; }

		public bool Internal { get; set; }

		public bool Sensitive { get; set; }

		public bool Dilute { get; set; }

		public bool Photosensitizing { get; set; }

		public string OilBadges { get; set; }

		public string Details { get; set; }

		public string Safety { get; set; }

		public IEnumerable<OilTopUsesDto> PrimaryUses { get; set; }

		public IEnumerable<OilTopUsesDto> SecondaryUses { get; set; }

		public IEnumerable<OilTopUsesDto> OtherUses { get; set; }

		public OilType Type { get; set; }

		public string DoterraName { get; set; }

		#endregion
	}
}
