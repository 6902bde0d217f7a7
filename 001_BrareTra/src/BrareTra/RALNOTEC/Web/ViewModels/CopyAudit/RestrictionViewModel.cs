/*
 * Pairs a group's id with its name; EditViewModel lists these as Restrictions.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.CopyAudit
{
    public class RestrictionViewModel
    {
        public int GroupId { get; set; }
        public string GroupName { get; set; }
    }
}
