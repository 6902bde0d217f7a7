// Stand-in: empty declarations of namespaces that 001 Reporting/DashboardService.cs and Web/Controllers/DashboardController.cs
// only import and no part holds.
namespace BrareTra.Common.Identity { }
namespace BrareTra.Serialization { }
