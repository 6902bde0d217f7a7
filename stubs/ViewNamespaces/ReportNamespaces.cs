// Stand-in: empty declarations of the namespaces that ReportDataService (004 Reporting) only imports and
// that no part of the program declares (other versions' report namespaces). They hold no type but those named below.
// Compiled into the core library (the views' Namespaces.cs declares BrareTra.RALNOTEC.Settings, which the
// core library's settings class would lose its name to).
namespace BrareTra.RALNOTEC.Consts.Enums { }
namespace BrareTra.RALNOTEC.DTO { }
namespace BrareTra.RALNOTEC.Models.Consts { }
namespace BrareTra.RALNOTEC.Reporting.ReportCanned { }
namespace BrareTra.RALNOTEC.Reporting.ReportCustom { }
namespace BrareTra.RALNOTEC.Reporting.ReportAdHoc { }
namespace BrareTra.RALNOTEC.Reporting.ReportDashboard { }
namespace BrareTra.RALNOTEC.Auth { }
namespace BrareTra.RALNOTEC.BusinessLogic { }
// The layouts AdHocReportBuilder's BuildRetrospectiveLayout/BuildUsageByTimeLayout make (nothing calls them),
// another version's, in no part: empty reports.
namespace RALNOTEC.PA
{
    public class ValidStorageRetrospectiveLayout : Telerik.Reporting.Report { }
    public class UsageByTimeLayout : Telerik.Reporting.Report { }
}
// AdHocReportBuilder aliases another version's data-layer View, which it never uses: an empty class.
namespace BrareTra.RALNOTEC.DataLayer.PaModels { public class View { } }
namespace BrareTra.RALNOTEC.Service.Reporting.Next { }
namespace BrareTra.RALNOTEC.Reporting.PaperSizes { }
namespace BrareTra.RALNOTEC.DataExport { }
namespace BrareTra.RALNOTEC.Reporting.Parameters { }
namespace BrareTra.Services { }
// Namespaces the date report parameters and the report parameter converter only import.
namespace BrareTra.Common.Providers { }
namespace BrareTra.RALNOTEC.ExtensionMethods { }
namespace BrareTra.RALNOTEC.ObjectMapping { }
// Namespaces the network folder export destination (004 ImportExport) only imports.
namespace BrareTra.RALNOTEC.Dal { }
namespace BrareTra.RALNOTEC.Web { }
