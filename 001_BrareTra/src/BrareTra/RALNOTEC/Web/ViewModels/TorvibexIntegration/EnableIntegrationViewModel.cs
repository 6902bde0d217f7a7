/*
 * Carries the inputs for enabling the integration: the activation key and device filter are
 * required, with messages from the IntegrationEnable resources.
 */
using System.ComponentModel.DataAnnotations;
using BrareTra.RALNOTEC.WebResources.TorvibexIntegration;

namespace BrareTra.RALNOTEC.Web.ViewModels.TorvibexIntegration
{
  public class EnableIntegrationViewModel
  {
    [Required(ErrorMessageResourceName = "RequiredActivationKey", ErrorMessageResourceType = typeof (IntegrationEnable))]
    public string ActivationKey { get; set; }

    [Required(ErrorMessageResourceName = "RequiredDeviceFilter", ErrorMessageResourceType = typeof (IntegrationEnable))]
    public string DeviceFilter { get; set; }

    /// <summary>
    /// Has no validation attribute, so it may stay empty.
    /// </summary>
    public string ServerUrl { get; set; }
  }
}
