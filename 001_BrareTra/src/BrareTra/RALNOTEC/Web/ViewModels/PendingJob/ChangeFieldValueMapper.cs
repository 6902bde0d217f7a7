/*
 * Maps the CustomFieldValue model to ChangeFieldValueViewModel through the shared base mapper.
 */
using System.Web;
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Shared;

namespace BrareTra.RALNOTEC.Web.ViewModels.PendingJob
{
  public class ChangeFieldValueMapper : BaseModelMapper<ChangeFieldValueViewModel, CustomFieldValue>
  {
    /// <summary>
    /// Runs once before the type is first used, so the map is registered beforehand.
    /// </summary>
    static ChangeFieldValueMapper()
    {
      SafeMapper.CreateMap<CustomFieldValue, ChangeFieldValueViewModel>();
    }
  }
}
