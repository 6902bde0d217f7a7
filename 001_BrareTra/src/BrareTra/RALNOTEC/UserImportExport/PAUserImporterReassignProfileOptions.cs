/*
 * Sets whether a user import reassigns track, role, both or neither.
 */
namespace BrareTra.RALNOTEC.UserImportExport
{
    public enum PAUserImporterReassignProfileOptions
    {
        DoNotReassign = 0,
        TrackAndRole = 1,
        TrackOnly = 2,
        RoleOnly = 3
    }
}
