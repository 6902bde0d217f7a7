/*
 * Maps each job exporter kind (string-delimited, fixed-width, XML) to its domain exporter, view
 * model, mapper and configuration view name. Each method switches on PAJobExporterType and throws
 * PASecurityException for any other value, so a new kind must be added to every switch. Results
 * are returned as object, and callers cast them to the type they expect.
 */
using System.Web;
using BrareTra.RALNOTEC.Exceptions;
using BrareTra.RALNOTEC.JobExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport {
	public abstract class ExporterFactory {
		public static object CreateDomainModel(PAJobExporterType exporterType) {
			// Stays null when no case matches, and the check below turns that into the exception.
			BaseJobExporter model = null;
			switch (exporterType) {
				case PAJobExporterType.StringDelimited:
					model = new JobStringDelimitedFileExporter();
					break;
				case PAJobExporterType.FixedWidth:
					model = new JobFixedWidthFileExporter();
					break;
				case PAJobExporterType.Xml:
					model = new JobXmlFileExporter();
					break;
			}

			if (model == null) {
				throw new PASecurityException("Invalid job exporter type");
			}

			return model;
		}

		public static object CreateViewModel(PAJobExporterType exporterType) {
			// Create the derived type, but return as a base type for certain global this.API calls
			BaseJobExporterViewModel model = null;
			switch (exporterType) {
				case PAJobExporterType.StringDelimited:
					model = new JobStringDelimitedFileExporterViewModel();
					break;
				case PAJobExporterType.FixedWidth:
					model = new JobFixedWidthFileExporterViewModel();
					break;
				case PAJobExporterType.Xml:
					model = new JobXmlFileExporterViewModel();
					break;
			}

			if (model == null) {
				throw new PASecurityException("Invalid export destination model type");
			}

			return model;
		}

		public static string GetConfigView(PAJobExporterType exporterType, bool forEdit) {
			// The view is chosen from the mapper's type, so the name follows GetMapper, and
			// forEdit does not change it.
			var mapper = GetMapper(exporterType);
			if (mapper is JobStringDelimitedFileExporterMapper) {
				return "JobStringDelimitedFileExporterView";
			}

			if (mapper is JobFixedWidthFileExporterMapper) {
				return "JobFixedWidthFileExporterView";
			}

			if (mapper is JobXmlFileExporterMapper) {
				return "JobXmlFileExporterView";
			}

			throw new PASecurityException("Invalid job exporter mapper");
		}

		public static object GetMapper(PAJobExporterType exporterType) {
			switch (exporterType) {
				// Each case returns that mapper's shared instance, not a new one.
				case PAJobExporterType.StringDelimited:
					return JobStringDelimitedFileExporterMapper.GetInstance();
				case PAJobExporterType.FixedWidth:
					return JobFixedWidthFileExporterMapper.GetInstance();
				case PAJobExporterType.Xml:
					return JobXmlFileExporterMapper.GetInstance();
			}

			throw new PASecurityException("Invalid job exporter mapper");
		}

		public static object ToDerived(BaseJobExporter model) {
			// The cast only checks the runtime type against ExporterType and returns the same
			// instance. A mismatch throws InvalidCastException, and a null model throws
			// NullReferenceException.
			switch (model.ExporterType) {
				case PAJobExporterType.StringDelimited:
					return (JobStringDelimitedFileExporter)model;
				case PAJobExporterType.FixedWidth:
					return (JobFixedWidthFileExporter)model;
				case PAJobExporterType.Xml:
					return (JobXmlFileExporter)model;
			}

			throw new PASecurityException("Invalid job exporter type");
		}

		public static object ToDerived(BaseJobExporterViewModel model) {
			// The same check for view models: a model whose ExporterType is Xml must be a
			// JobXmlFileExporterViewModel, or the cast throws.
			switch (model.ExporterType) {
				case PAJobExporterType.StringDelimited:
					return (JobStringDelimitedFileExporterViewModel)model;
				case PAJobExporterType.FixedWidth:
					return (JobFixedWidthFileExporterViewModel)model;
				case PAJobExporterType.Xml:
					return (JobXmlFileExporterViewModel)model;
			}

			throw new PASecurityException("Invalid job exporter type");
		}
	}

}
