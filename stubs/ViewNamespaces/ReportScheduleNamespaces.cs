// Stand-in: empty declarations of the namespaces that BaseReportController, CannedReportController and ScheduledReportScheduleMapper
// only import, that no part of the program declares (other versions' namespaces). They hold no type.
namespace BrareTra.RALNOTEC.Web.ViewModel { }
namespace BrareTra.RALNOTEC.Web.ViewModel.Shared { }
namespace BrareTra.RALNOTEC.DataLayer.Models.Reporting { }
namespace BrareTra.RALNOTEC.Services.Tasks { }
namespace BrareTra.ReportViewerWeb.Models.ReportViewer { }
namespace BrareTra.RALNOTEC.Reporting.Containers { }
namespace BrareTra.RALNOTEC.Reporting.DataObjects { }
namespace BrareTra.RALNOTEC.Reporting.SubReports { }
namespace BrareTra.RALNOTEC.Reporting.Telerik.Sources { }
namespace BrareTra.RALNOTEC.Reporting.Telerik.Templates { }
namespace BrareTra.RALNOTEC.Reporting.Templates { }
namespace BrareTra.Telerik.Reporting { }
namespace BrareTra.Web.Helpers { }
namespace BrareTra.Web.Infrastructure.Interfaces { }
namespace BrareTra.RALNOTEC.Reporting.Queries { }
