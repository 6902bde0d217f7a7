// Stand-in: empty declarations of the namespaces that the directory user importer (001
// UserImportExport/ActiveDirectoryUserImporter.cs) and the repository factory (001
// DataLayer/RepositoryFactory.cs) only import and that no part of the program declares (another
// version's directory and data layer namespaces). They hold no type.
// Compiled into the core library.
namespace BrareTra.RALNOTEC.ActiveDirectory { }
namespace BrareTra.RALNOTEC.DataLayerImpl { }
namespace BrareTra.RALNOTEC.DataLayer.Repositories { }
