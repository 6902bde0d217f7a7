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

        /// <summary>
        /// Sets the device's logging: its level and the syslog target it sends to.
        /// </summary>
        Task<APIResult> ChangeLoggingAsync(string ipOrHostName, Embedded.KyoceraLogLevel logLevel, string logHostOrIP, ushort logPort);
    }
}
