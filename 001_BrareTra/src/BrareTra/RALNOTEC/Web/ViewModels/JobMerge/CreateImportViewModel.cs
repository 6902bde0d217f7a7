/*
 * Holds the form data for creating an import: a name, a custom-field choice, a duplicate option,
 * either an existing company or a new company's name and merge code, and a source whose concrete
 * view model follows the chosen source type. SourceType is not stored; it is read from Source, and
 * assigning it builds a new Source of the matching class, so the two cannot disagree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.ImportExport;
using System.Web.Mvc;
using BrareTra.RALNOTEC.JobMerge;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.ImportExport;
using BrareTra.Web.Infrastructure;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobMerge
{
    public class CreateImportViewModel
    {
        public CreateImportViewModel()
        {
            HaveCustomFields = false;
            // SelectedCompanyId starts at 0, the value that the RequiredIf rules on NewCompanyName
            // and NewCompanyMergeCode are keyed to.
            SelectedCompanyId = 0;
        }

        [Required(ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.JobMerge.Resources.JobMerge), ErrorMessageResourceName = "InvalidImportName")]
        public string Name { get; set; }

        public bool HaveCustomFields { get; set; }

        public bool IncludeCustomFields { get; set; }

        public PAJobMergeImportDuplicateOption DuplicateOption { get; set; }

        [RequiredIf("SelectedCompanyId", 0, false, ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.Models.Resources.Company), ErrorMessageResourceName = "InvalidName")]
        public string NewCompanyName { get; set; }

        /// <summary>
        /// The MaxLength rule caps the code at 40 characters, so a 41-character code fails with
        /// InvalidMergeCodeLength.
        /// </summary>
        [RequiredIf("SelectedCompanyId", 0, false, ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.Models.Resources.Company), ErrorMessageResourceName = "InvalidMergeCode")]
        [MaxLength(40, ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.JobMerge.Resources.JobMerge), ErrorMessageResourceName = "InvalidMergeCodeLength")]
        public string NewCompanyMergeCode { get; set; }

        public int SelectedCompanyId { get; set; }

        public List<SelectListItem> Companies { get; set; }

        public BaseImportSourceViewModel Source { get; set; }

        /// <summary>
        /// Reading gives None while Source is null, otherwise the Source's own Type.
        /// </summary>
        public PAImportSourceType SourceType
        {
            get
            {
                return Source != null ? Source.Type : PAImportSourceType.None;
            }
            // Any value other than None replaces Source with a new object built through its
            // parameterless constructor, so fields set on the earlier Source are lost; set the
            // type before filling in the source's fields.
            set
            {
                // Detecting type by null value and select object as null value.
                if (value == PAImportSourceType.None)
                {
                    Source = null;
                    return;
                }

                // Create instance of dynamic class by type value.
                Source = (dynamic)Activator.CreateInstance(PAImportSourceHelper.GetSourceType(value));                 
            }
        }

        public List<PAImportSourceType> ValidSourceTypes { get; set; }
    }
}
