// Stand-in: empty declarations of the namespaces that the shared mappers (001 Web/ViewModels/Common) and the model
// binder (001 Web/Infrastructure) only import and that no part of the program declares (another version's data layer,
// poco, logging and extension namespaces). They hold no type.
namespace BrareTra.RALNOTEC.Pocos { }
namespace BrareTra.RALNOTEC.DataLayer.ObjectModel { }
namespace BrareTra.RALNOTEC.DataLayer.Repositories { }
namespace BrareTra.RALNOTEC.Web.ViewModels.Extensions { }
namespace BrareTra.RALNOTEC.Logging { }
// Imported by the job custom value map (001 Web/ViewModels/ChangeCustomCustomFieldViewMapper.cs): another version's model exceptions.
namespace BrareTra.RALNOTEC.Models.Exceptions { }
