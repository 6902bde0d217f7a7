// Stand-in: empty declarations of the namespaces that the embedded profile view models (001 Web/ViewModels/Embedded,
// EmbeddedProfile) only import and that no part of the program declares (another version's configuration and
// constraint namespaces). They hold no type.
namespace BrareTra.RALNOTEC.Configuration { }
namespace BrareTra.RALNOTEC.Web.ViewModels.Constraint { }
namespace BrareTra.RALNOTEC.Web.ViewModels.Groups { }
namespace BrareTra.Web.Mvc.Select { }
namespace BrareTra.RALNOTEC.Web.ViewModels.Select { }
namespace BrareTra.RALNOTEC.BLL.Resources { }
namespace BrareTra.RALNOTEC.BLL.Managers { }
