// Stand-in: empty declarations of the namespaces that the copy audit models (001 CopyAuditModels) only import and
// that no part of the program declares (other versions' list and data namespaces). They hold no type.
// Compiled into the core library; the views import Data and Utility too and see them from there.
namespace BrareTra.RALNOTEC.ActivityServices.Services.CopyAuditLists { }
namespace BrareTra.RALNOTEC.Admin.Services.Admin.AdminLists { }
namespace BrareTra.RALNOTEC.Contracts.Models { }
namespace BrareTra.RALNOTEC.Data { }
namespace BrareTra.RALNOTEC.Utility { }
namespace BrareTra.RALNOTEC.UtilityLib.Extensions { }
