// Stand-in: empty declarations of the namespaces that the job report create map and the report build preview model
// (001 Web/ViewModels/JobReport/CreateViewModelMapper.cs, ReportBuild/PdfPreviewViewModel.cs) only import and that no
// part of the program declares (another version's extension and report model namespaces). They hold no type.
namespace BrareTra.RALNOTEC.Common.Extensions { }
namespace BrareTra.RALNOTEC.Models.Reports { }
