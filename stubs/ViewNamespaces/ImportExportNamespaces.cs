// Stand-in: empty declaration of a namespace that the import sources' view models (001 Web/ViewModels/ImportExport)
// only import and that no part of the program declares (another version's validation messages). It holds no type.
namespace BrareTra.RALNOTEC.WebResources.Validation { }
