// Stand-in: empty declarations of the namespaces that the queue screen (001 Web/Controllers/QueueController.cs)
// only imports in its built code and that no part of the program declares (another version's
// bulk change and UI view model namespaces). They hold no type.
namespace BrareTra.RALNOTEC.Web.ViewModels.BulkChange { }
namespace BrareTra.RALNOTEC.Web.ViewModels.UI { }
