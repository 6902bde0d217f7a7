using BrareTra.RALNOTEC.Models;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
    public interface IKyoceraService
    {
        /// <summary>
        /// Points the device at the given services URL.
        /// </summary>
        Task<APIResult> ConfigureAsync(string ipOrHostName, string servicesUrl);
    }
}
