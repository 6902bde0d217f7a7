/*
 * Defines the view models for listing API servers and for editing one. The edit model takes its
 * validation messages from resource strings. Description and services URL are required. The
 * payload path is required only when the server is a queue server.
 */
using BrareTra.RALNOTEC.Models.Resources;
using BrareTra.RALNOTEC.Web.ViewModels.Common;
using BrareTra.Web.Infrastructure;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.Servers
{
  public class ServerListItemViewModel
  {
    public int ApiServerId { get; set; }
    public string Host { get; set; }
    public string Description { get; set; }
    public bool IsQueueServer { get; set; }
    public bool IsLocal { get; set; }
    public string Status { get; set; }
  }

  public class EditViewModel
  {
    public int ApiServerId { get; set; }

    public bool IsQueueServer { get; set; }
    public bool IsSpoolerMonitor { get; set; }
    public bool IsRemotePrintMonitor { get; set; }


    // The below properties can be edited by user
    [Required(ErrorMessageResourceType = typeof(ApiServer), ErrorMessageResourceName = "ValidDescription")]
    public string Description { get; set; }

    [Required(ErrorMessageResourceType = typeof(ApiServer), ErrorMessageResourceName = "ValidServicesUrl")]
    public string ServicesUrl { get; set; }

    /// <summary>
    /// RequiredIf names IsQueueServer as a string, so renaming that property breaks this check
    /// without a compile error.
    /// </summary>
    [RequiredIf("IsQueueServer", true, ErrorMessageResourceType = typeof(ApiServer), ErrorMessageResourceName = "ValidPayloadPath")]
    public string PayloadPath { get; set; }

    public string Host { get; set; }
  }
}
