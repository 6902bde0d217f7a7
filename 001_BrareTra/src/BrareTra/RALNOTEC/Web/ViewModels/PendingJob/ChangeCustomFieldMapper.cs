/*
 * Maps the CustomField model to ChangeCustomFieldViewModel through the shared base mapper.
 */
using System.Web;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.PendingJob
{
  public class ChangeCustomFieldMapper : BaseModelMapper<ChangeCustomFieldViewModel, Models.CustomField>
  {
    /// <summary>
    /// Runs once before the type is first used, so the map is registered beforehand.
    /// </summary>
    static ChangeCustomFieldMapper()
    {
      SafeMapper.CreateMap<Models.CustomField, ChangeCustomFieldViewModel>();
    }
  }
}
