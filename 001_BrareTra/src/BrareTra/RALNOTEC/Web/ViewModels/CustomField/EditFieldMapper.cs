/*
 * Declares no members, so all mapping between the edit form and the stored field is inherited.
 */
using AutoMapper;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.CustomField
{
    public class EditFieldMapper : BaseModelMapper<EditFieldViewModel, BrareTra.RALNOTEC.Models.CustomField>
    {
    }
}
