/*
 * Holds the settings a job exporter page edits, and each concrete exporter kind supplies its own
 * ExporterType. The destination is a separate view model. The destinations a user may pick come
 * from reflection over every non-abstract BaseExportDestinationViewModel subclass and are sorted
 * by description.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web.Mvc;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Helpers;
using BrareTra.RALNOTEC.ImportExport;
using BrareTra.RALNOTEC.JobExport;
using BrareTra.RALNOTEC.Localization;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobExport {
	public abstract class BaseJobExporterViewModel {
		public abstract PAJobExporterType ExporterType { get; }

		/// <summary>
		/// The export's name (its exporter's Name).
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The export's id (its exporter's TaskId).
		/// </summary>
		public int UID { get; set; }

		/// <summary>
		/// How the export writes a job's date and time (its exporter's DateFormat, TimeFormat).
		/// </summary>
		public string DateFormat { get; set; }

		public string TimeFormat { get; set; }

		private BaseExportDestinationViewModel _Destination;
		public BaseExportDestinationViewModel DestinationModel {
			get { return this._Destination; }
			set { this._Destination = value; }
		}
		public PAExportDestinationType DestinationType {
			// Reads through the destination model, so DestinationModel must be set first. If it is
			// null, this throws NullReferenceException.
			get { return this._Destination.DestinationType; }
		}

		/// <summary>
		/// IsSchedulable and IsAccountingRun both start true until a caller sets them.
		/// </summary>
		private bool _IsSchedulable = true;
		public bool IsSchedulable {
			get { return _IsSchedulable; }
			set { _IsSchedulable = value; }
		}

		private bool _IsAccountingRun = true;
		public bool IsAccountingRun {
			get { return _IsAccountingRun; }
			set { _IsAccountingRun = value; }
		}

		public List<PAExportDestinationType> ValidDestinationTypes
		{
			get
			{
				// Rebuilt on each read. Every concrete subclass is created with its parameterless
				// constructor only to ask its DestinationType, so if two subclasses report the
				// same type, both appear.
				List<PAExportDestinationType> validDestinationTypes = new List<PAExportDestinationType>();
				HashSet<Type> derivedTypes = ReflectionHelper.GetDerivedTypes<BaseExportDestinationViewModel>();
				foreach (Type derivedType in derivedTypes)
				{
					if (ReflectionHelper.IsAbstractClass(derivedType))
					{
						continue;
					}
					BaseExportDestinationViewModel exportDestinationViewModel = (BaseExportDestinationViewModel)Activator.CreateInstance(derivedType);
					validDestinationTypes.Add(exportDestinationViewModel.DestinationType);
				}

				// Sorted by description, ignoring case in the current culture, so descriptions "b"
				// and "A" come out as "A", "b".
				validDestinationTypes.Sort((left, right) => string.Compare(left.GetDescription(), right.GetDescription(), StringComparison.CurrentCultureIgnoreCase));

				return validDestinationTypes;
			}
		}

	}
}
