/*
 * Holds the Torvibex integration settings for editing under one property.
 */
namespace BrareTra.RALNOTEC.Web.ViewModels.TorvibexIntegration
{
  public class EditViewModel
  {
    public TorvibexSettingsViewModel SettingsViewModel { get; set; }
  }
}
