/*
 * Central switch on the user exporter type enum that supplies, for each supported type, the
 * settings view path, new view model and exporter instances, casts from base to derived classes
 * and a matching mapper. The create and edit mappers combine these: they build a view model, cast
 * both sides and call the mapper, all typed dynamic so the mapper's overload is chosen at run time
 * from the actual derived types. Every method recognises only LanneTia and ZalnoBex and throws
 * ArgumentOutOfRangeException for any other value, so a new type must be added to each switch.
 */
using System;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.Web.ViewModels.UserImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
    public abstract class UserExportFactory
    {
        /// <summary>
        /// Gets the config view the specified exporter type.
        /// </summary>
        /// <param name="exporterType">Type of the exporter.</param>
        /// <returns></returns>
        public static string GetConfigView(PAUserExporterTypes exporterType, bool forEdit)
        {
            string result;

            // Returns an app-relative Razor view path for the chosen type's settings form.
            switch (exporterType)
            {
                case PAUserExporterTypes.LanneTia:
                    // LanneTia uses one view whether editing or creating; forEdit is ignored here.
                    result = "~/Views/Userimport/CreateExportConfig.cshtml";
                    break;
                case PAUserExporterTypes.ZalnoBex:
                    // Only ZalnoBex has separate edit and create views.
                    result = forEdit ? "~/Views/Userimport/EditExportZalnoBexConfig.cshtml" : "~/Views/Userimport/CreateExportZalnoBexConfig.cshtml";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("exporterType");
            }

            return result;
        }

        /// <summary>
        /// Create a ViewModel for the specified exporterType.
        /// </summary>
        /// <param name="exporterType">Type of the exporter.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public static dynamic CreateViewModel(PAUserExporterTypes exporterType)
        {
            dynamic result;

            // Each call returns a new instance, so callers get an empty settings model to fill.
            switch (exporterType)
            {
                case PAUserExporterTypes.LanneTia:
                    result = new LanneTiaExportViewModel();
                    break;
                case PAUserExporterTypes.ZalnoBex:
                    result = new ZalnoBexUserExportViewModel();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("exporterType");
            }

            return result;
        }

        /// <summary>
        /// Create a new UserExporter
        /// </summary>
        /// <param name="exporterType">Type of the exporter.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public static dynamic CreateExporter(PAUserExporterTypes exporterType)
        {
            dynamic result;

            // As with the view models, a new exporter is made on every call.
            switch (exporterType)
            {
                case PAUserExporterTypes.LanneTia:
                    result = new LanneTiaUserExporter();
                    break;
                case PAUserExporterTypes.ZalnoBex:
                    result = new ZalnoBexUserExporter();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("exporterType");
            }

            return result;
        }

        /// <summary>
        /// Convert BaseUserExporter to derived.
        /// </summary>
        /// <param name="exporterType">Type of the exporter.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public static dynamic ToDerived(PAUserExporterTypes exporterType, BaseUserExporter destination)
        {
            // The cast returns the same object typed as the derived class; if its runtime class
            // does not match exporterType it throws InvalidCastException, and a null argument
            // comes back as null.
            switch (exporterType)
            {
                case PAUserExporterTypes.LanneTia:
                    return (LanneTiaUserExporter)destination;
                case PAUserExporterTypes.ZalnoBex:
                    return (ZalnoBexUserExporter)destination;
                default:
                    throw new ArgumentOutOfRangeException("exporterType");
            }
        }

        /// <summary>
        /// Converts BaseUserExporterViewModel to derived.
        /// </summary>
        /// <param name="exporterType">Type of the exporter.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public static dynamic ToDerived(PAUserExporterTypes exporterType, BaseUserExporterViewModel exporterViewModel)
        {
            // Same pattern for view models, so a form whose nested view model belongs to another
            // type fails here rather than in the mapper.
            switch (exporterType)
            {
                case PAUserExporterTypes.LanneTia:
                    return (LanneTiaExportViewModel)exporterViewModel;
                case PAUserExporterTypes.ZalnoBex:
                    return (ZalnoBexUserExportViewModel)exporterViewModel;
                default:
                    throw new ArgumentOutOfRangeException("exporterType");
            }
        }

        /// <summary>
        /// Gets the mapper.
        /// </summary>
        /// <param name="exportType">Type of the export.</param>
        /// <returns>instance of the correct mapper</returns>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public static dynamic GetMapper(PAUserExporterTypes exportType)
        {
            // A new mapper is created per call; the dynamic return lets callers pass derived
            // arguments without knowing the mapper's generic types.
            switch (exportType)
            {
                case PAUserExporterTypes.LanneTia:
                    return new LanneTiaExporterMapper();
                case PAUserExporterTypes.ZalnoBex:
                    return new ZalnoBexUserExporterMapper();
                default:
                    throw new ArgumentOutOfRangeException("exportType");
            }
        }
    }
}
