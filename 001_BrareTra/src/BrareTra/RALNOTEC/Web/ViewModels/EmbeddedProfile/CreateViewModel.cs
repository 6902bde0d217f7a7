/*
 * Carries a copier type and a required name from a create form, and tells whether a copier type is
 * one of three that support embedded use.
 */
using BrareTra.RALNOTEC.Models;
using System;
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.Language.Resources;
using BrareTra.RALNOTEC.Embedded.Resources;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedProfile
{
    public class CreateViewModel
    {
        public PACopierType Type { get; set; }

        /// <summary>
        /// A missing or empty name fails validation with the InvalidName message.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.Embedded.Resources.Embedded), ErrorMessageResourceName = "InvalidName")]
        public string Name { get; set; }

        /// <summary>
        /// Tests its argument, not the Type property.
        /// </summary>
        public bool SupportsEmbedded(PACopierType copierType)
        {
            if (copierType == PACopierType.Riso || copierType == PACopierType.Gestetner || copierType == PACopierType.Ricoh)
            {
                return true;
            }
            return false;
        }
    }
}
