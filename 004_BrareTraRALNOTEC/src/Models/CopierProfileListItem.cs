/*
 * Links a copier profile's id and name to its copier type.
 */
namespace BrareTra.RALNOTEC.Models
{
	public class CopierProfileListItem
	{
		public int CopierProfileId { get; set; }

		public PACopierType CopierType { get; set; }

		public string Name { get; set; }
	}
}
