/*
 * Holds one action, whose value 4 equals ChangePAPassword in MaintenanceAction.
 */
namespace DbMaint.Security;

internal enum ElevatedAction
{
    ChangePAPassword = 4
}
