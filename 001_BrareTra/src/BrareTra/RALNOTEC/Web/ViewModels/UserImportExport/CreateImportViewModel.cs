/*
 * Holds what the form posts to create a new user import: a task id, a required name, the importer
 * type and that importer's own settings object.
 */
using BrareTra.RALNOTEC.UserImportExport;
using BrareTra.RALNOTEC.WebResources.ImportExport;
using Ninject;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.Script.Serialization;
using BrareTra.Web.Infrastructure;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.UserImportExport
{
  public class CreateImportViewModel
  {
    public int TaskId { get; set; }

    /// <summary>
    /// Validation rejects a null, empty or whitespace-only Name, with its message from NameRequired
    /// in the ImportExport Common resources.
    /// </summary>
    [Required(ErrorMessageResourceName = "NameRequired", ErrorMessageResourceType = typeof(BrareTra.RALNOTEC.WebResources.ImportExport.Common))]
    public string Name { get; set; }

    public PAUserImporterTypes ImportType { get; set; }

    public BaseUserImporterViewModel ImporterViewModel { get; set; }
  }
}
