// Stand-in: empty declarations of the namespaces that the user profile and custom field export view models
// (001 Web/ViewModels/UserProfile, CustomFieldImportExport) only import and that no part of the program declares
// (other versions' entity and DTO namespaces). They hold no type.
namespace BrareTra.Entities.Server { }
namespace BrareTra.RALNOTEC.CustomFieldImportExport.DTO { }
