// Stand-in: empty declarations of the namespaces that the user profile, group and custom field export view models
// (001 Web/ViewModels/UserProfile, Group/GroupMapper, CustomFieldImportExport) only import and that no part of the program declares
// (other versions' entity, DTO and area view model namespaces). They hold no type.
namespace BrareTra.Entities.Server { }
namespace BrareTra.RALNOTEC.CustomFieldImportExport.DTO { }
namespace BrareTra.RALNOTEC.Web.ViewModels.Area { }
