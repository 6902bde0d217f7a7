
/*
 * Plain data holder for a copier profile: its id, copier type and name.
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
