/*
 * Pairs TorvibexSettingsViewModel with TorvibexSettings, adding nothing to the base mapper.
 */
using BrareTra.RALNOTEC.Common;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.TorvibexIntegration
{
  public class TorvibexSettingsMapper : BaseModelMapper<TorvibexSettingsViewModel, TorvibexSettings>
  {
  }
}
