/*
 * Carries one copier's listing data (device, optional profile and release queue, type, keys and
 * owning company) and builds its display name, adding the company on request.
 */
namespace BrareTra.RALNOTEC.Models
{
	public class CopierListItem
	{
		public int DeviceId { get; set; }

		public int? ProfileId { get; set; }

		public string ProfileName { get; set; }

		public string Name { get; set; }

		public int? ReleaseToQueueId { get; set; }

		public PACopierType CopierType { get; set; }

		public string CopierKey { get; set; }

		public string ParentKey { get; set; }

		public string Description { get; set; }

		public string CompanyName { get; set; }

		public string GetFormattedName(bool showCompanyName)
		{
			bool flag = !showCompanyName;
			string result;
			if (flag)
			{
				result = this.Name;
			}
			else
			{
				// For Name "Lobby" and CompanyName "Finance" this gives "Lobby (Finance)".
				result = this.Name + " (" + this.CompanyName + ")";
			}
			return result;
		}

		public bool IsExplicitMember { get; set; } = true;


		public bool IsImplicitMember { get; set; } = true;

	}
}
