/*
 * Carries one custom field's id, caption and merge code (at most 40 characters) for a job merge
 * form, plus an Overridden flag that starts false.
 */
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.JobMerge;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.JobMerge
{
    public class CustomFieldViewModel
    {
        public int FieldId { get; set; }

        public string Caption { get; set; }

        [MaxLength(40, ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.JobMerge.Resources.JobMerge), ErrorMessageResourceName = "InvalidMergeCodeLength")]
        public string MergeCode { get; set; }

        public bool Overridden { get; set; }

        public CustomFieldViewModel()
        {
            Overridden = false;
        }
    }
}
