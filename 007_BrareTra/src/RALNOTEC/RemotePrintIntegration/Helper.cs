/*
 * Holds static connection constants and accessors for print drivers and queues; the class is
 * abstract, so its members are reached through the type name. Token, GatewayUrl and InstanceType
 * return null rather than the constants, so callers must handle null.
 */
using Newtonsoft.Json.Linq;
using BrareTra.RALNOTEC.Models;
using System.Net.Http;
using System.Xml.XPath;
using static System.Net.WebRequestMethods;

namespace BrareTra.RALNOTEC.RemotePrintIntegration
{
    /// <summary>
    /// Common functions used by PrintDrivers and PrintQueues
    /// </summary>
    public abstract class Helper
    {
        public const string PRODUCTION_TOKEN = "YOUR_PRODUCTION_TOKEN";
        public const string PRODUCTION_GATEWAY = "https://gateway.example/api/GatewayManager?code=YOUR_FUNCTION_KEY";
        public const string PRODUCTION_INSTANCE = "YOUR_PRODUCTION_INSTANCE_ID";
        public static string Token
        {
            get
            {
                return null;
            }
        }
        public static string GatewayUrl
        {
            get
            {
                return null;
            }
        }
        public static string InstanceType
        {
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Returns null for every printer, including a null argument, because the parameter is
        /// never read.
        /// </summary>
        public static string GetDeviceCapabilities(Printer printer)
        {
            return null;
        }
    }
}
