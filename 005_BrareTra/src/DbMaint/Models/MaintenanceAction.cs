/*
 * Lists the maintenance operations, with None as the default zero value.
 */
namespace DbMaint.Models;

internal enum MaintenanceAction
{
	None,
	CreateDatabase,
	ChangeConnection,
	RunScript,
	ChangePAPassword,
	UpgradeDatabase
}
