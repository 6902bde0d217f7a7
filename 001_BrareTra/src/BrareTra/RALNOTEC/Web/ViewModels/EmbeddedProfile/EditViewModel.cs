/*
 * Form state for editing an embedded profile: the inherited embedded settings plus a copier
 * profile id and name, which ProfileMapper fills and reads back.
 */
using BrareTra.RALNOTEC.Embedded;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.Helpers;
using BrareTra.RALNOTEC.Web.ViewModels.Constraint;
using BrareTra.RALNOTEC.Web.ViewModels.Embedded;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web.ViewModels.EmbeddedProfile
{
    public class EditViewModel : EmbeddedViewModel
    {
        public int CopierProfileId { get; set; }
        public string Name { get; set; }
    }
}
