using System.Web;
using BrareTra.RALNOTEC.Licensing;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Licensing
{
    /// <summary>
    /// Maps license data to view models
    /// </summary>
    internal class LicenseMapper
    {
    }
}
