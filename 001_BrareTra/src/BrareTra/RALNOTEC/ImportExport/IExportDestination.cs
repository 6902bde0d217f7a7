/*
 * An export destination that reports its PAExportDestinationType and carries model validation.
 */
namespace BrareTra.RALNOTEC.ImportExport
{
    public interface IExportDestination : RALNOTEC.Models.IModelValidate
    {
        PAExportDestinationType DestinationType { get; }
    }
}
