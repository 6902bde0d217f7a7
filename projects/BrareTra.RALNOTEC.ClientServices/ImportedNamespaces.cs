// Empty declarations of the namespaces that the client web API's controllers only import and that hold no
// type in any part (QueuesController, InfoController).
namespace BrareTra.RALNOTEC.ClientServices.Filters { }
namespace BrareTra.RALNOTEC.Common.Config { }
namespace BrareTra.PA6.Server.Core.Services.Tasks.Jobs { }
namespace BrareTra.PaSDK { }
namespace BrareTra.RALNOTEC.ApiServerClient { }
namespace BrareTra.RALNOTEC.Backup { }
namespace BrareTra.RALNOTEC.LabtechMonitor { }
namespace BrareTra.RALNOTEC.Models.Reports { }
namespace BrareTra.RALNOTEC.OfflineLogging { }
namespace BrareTra.RALNOTEC.PaxmlConversion { }
namespace BrareTra.RALNOTEC.Server.Client.Services { }
namespace BrareTra.RALNOTEC.Server.Core.Licensing { }
namespace BrareTra.RALNOTEC.Server.Core.LogMessages { }
namespace BrareTra.RALNOTEC.Server.Core.Models.Reports { }
namespace BrareTra.RALNOTEC.Server.Core.Services.Linq { }
namespace BrareTra.RALNOTEC.Server.Core.Services.Remote { }
namespace BrareTra.RALNOTEC.Server.Core.Services.Tasks.Jobs { }
