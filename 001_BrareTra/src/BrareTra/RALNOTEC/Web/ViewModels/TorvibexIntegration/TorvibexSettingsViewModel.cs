/*
 * Carries the integration's enabled flag, device filter, key and server address, all settable.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.TorvibexIntegration
{
  public class TorvibexSettingsViewModel
  {
    public bool IntegrationEnabled { get; set; }

    public string Filter { get; set; }

    public string TorvibexKey { get; set; }

    public string ServerUrl { get; set; }
  }
}
