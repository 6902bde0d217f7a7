// Stand-in: empty declaration of a namespace that 001 Reporting/DashboardService.cs only imports and no part holds.
namespace BrareTra.Common.Identity { }
