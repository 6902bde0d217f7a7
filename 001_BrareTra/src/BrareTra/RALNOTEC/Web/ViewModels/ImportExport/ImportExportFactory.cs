using System.Web.Mvc;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.Web.Infrastructure.ImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.ImportExport
{
    /// <summary>
    /// Static entry points that turn an import or export type into a mapper, a fresh view model or
    /// a config view name. Each call makes a new ImportExportMapperFactory, so no state is kept
    /// between calls. Results are returned as object, so callers must cast them to the type they
    /// expect.
    /// </summary>
    public abstract class ImportExportFactory
    {

        /// <summary>
        /// Creates view model instance for export destination type.
        /// </summary>
        /// <param name="destType">Type of the dest.</param>
        /// <returns>IExportDestinationViewModel.</returns>
        public static object CreateExportDestinationViewModel(PAExportDestinationType destType)
        {
            // A new mapper factory is created on every call, and nothing is cached.
            var destinationFactory = new ImportExportMapperFactory();
            var mapper = destinationFactory.GetMapper(destType);
            // Map is given null, so the model it returns depends only on destType and not on any
            // stored destination.
            return mapper.Map(null);
        }

        /// <summary>
        /// Creates the import source view model.
        /// </summary>
        /// <param name="sourceType">Type of this source.</param>
        /// <returns>IImportSourceViewModel.</returns>
        public static object CreateImportSourceViewModel(PAImportSourceType sourceType)
        {
            var sourceFactory = new ImportExportMapperFactory();
            var mapper = sourceFactory.GetMapper(sourceType);
            // Map is given null, so the model it returns depends only on sourceType.
            return mapper.Map(null);
        }

        /// <summary>
        /// Gets the export destination mapper.
        /// </summary>
        /// <param name="destType">Type of the dest.</param>
        /// <returns></returns>
        public static object GetExportDestinationMapper(PAExportDestinationType destType)
        {
            var destinationFactory = new ImportExportMapperFactory();
            var mapper = destinationFactory.GetMapper(destType);
            // The mapper is returned uncast. Callers need to know the concrete mapper type to use
            // it.
            return mapper;
        }

        /// <summary>
        /// Gets the import source mapper.
        /// </summary>
        /// <param name="sourceType">Type of the source.</param>
        /// <returns></returns>
        public static object GetImportSourceMapper(PAImportSourceType sourceType)
        {
            var destinationFactory = new ImportExportMapperFactory();
            var mapper = destinationFactory.GetMapper(sourceType);
            return mapper;
        }


        /// <summary>
        /// Converts to derived destination.
        /// </summary>
        /// <param name="destination">The destination.</param>
        /// <returns></returns>
        public static object ToDerivedDestination(IExportDestination destination)
        {
            // Only DestinationType is read from the argument. The result is a fresh model of the
            // matching type with none of the destination's values copied in, and a null argument
            // throws here.
            return CreateExportDestinationViewModel(destination.DestinationType);
        }

        /// <summary>
        /// Converts to derived destination.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public static object ToDerivedDestination(BaseExportDestinationViewModel source)
        {
            // Only DestinationType is read. Any values the user entered on the source model are
            // not carried over to the returned model.
            return CreateExportDestinationViewModel(source.DestinationType);
        }

        /// <summary>
        /// Converts to derived source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public static object ToDerivedSource(IImportSource source)
        {
            // Only SourceType is read. The returned model is fresh, and a null argument throws
            // here.
            return CreateImportSourceViewModel(source.SourceType);
        }

        /// <summary>
        /// Converts to derived source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public static object ToDerivedSource(BaseImportSourceViewModel source)
        {
            // Only SourceType is read, so the field values on the argument are not copied into the
            // result.
            return CreateImportSourceViewModel(source.SourceType);
        }

        /// <summary>
        /// Gets the export destination config view.
        /// </summary>
        /// <param name="destType">Type of this destination.</param>
        /// <param name="forEdit">if set to <c>true</c> [=].</param>
        /// <returns></returns>
        public static string GetExportDestinationConfigView(PAExportDestinationType destType, bool forEdit)
        {
            var destinationFactory = new ImportExportMapperFactory();
            var mapper = destinationFactory.GetMapper(destType);
            // The returned name comes from the mapper alone, so forEdit has no effect on which
            // view is chosen.
            return mapper.ConfigView();
        }

        /// <summary>
        /// Gets the import source config view.
        /// </summary>
        /// <param name="sourceType">Type of the source.</param>
        /// <param name="forEdit">if set to <c>true</c> [=].</param>
        /// <returns></returns>
        public static string GetImportSourceConfigView(PAImportSourceType sourceType, bool forEdit)
        {
            var sourceFactory = new ImportExportMapperFactory();
            var mapper = sourceFactory.GetMapper(sourceType);
            // The returned name comes from the mapper alone, so forEdit has no effect on which
            // view is chosen.
            return mapper.ConfigView();
        }
    }
}
