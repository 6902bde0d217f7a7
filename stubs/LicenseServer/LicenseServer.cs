// Stand-in for the maker's licence server (web activation, trial activation, licence download and
// refresh), which can't be had here. It always refuses: no licence file or key ever comes from it.
using System.Threading.Tasks;
using System.Xml.Linq;

namespace BrareTra.RALNOTEC.Licensing
{
    internal static class LicenseServer
    {
        public static Task<LicenseDownloadResult> PostAsync(XDocument request, string method)
        {
            return Task.FromResult(new LicenseDownloadResult
            {
                ResultCode = LicenseServerResultCode.ServerError,
                Message = string.Format("The licence server refused '{0}': no licence server is available to this installation.", method)
            });
        }
    }
}
