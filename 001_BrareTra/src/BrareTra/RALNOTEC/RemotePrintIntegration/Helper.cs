/*
 * Supplies fixed gateway connection settings and turns a printer's device capabilities into JSON.
 * Token, GatewayUrl and InstanceType each return the matching constant below.
 * GetDeviceCapabilities parses the printer's stored identifier string, asks BrareTraDeviceManager
 * for that device's capabilities, and encodes the result with System.Web.Helpers.Json.
 */
using BrareTra.RALNOTEC.Functions;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.RemotePrintIntegration.Requests;
using BrareTra.RALNOTEC.Services.Commands;
using BrareTra.RALNOTEC.Services.Managers;
using BrareTra.BrareTraCommon.DataObjects;
using Printer = BrareTra.RALNOTEC.Models.Printer;
using Session = BrareTra.RALNOTEC.Models.Session;
using User = BrareTra.RALNOTEC.Models.User;

namespace BrareTra.RALNOTEC.RemotePrintIntegration
{
    public abstract class Helper
    {
        public static string Token { get { return PRODUCTION_TOKEN; } }

        public static string GatewayUrl { get { return PRODUCTION_GATEWAY; } }

        public static string InstanceType { get { return PRODUCTION_INSTANCE; } }

        public const string PRODUCTION_TOKEN = "YOUR_GATEWAY_TOKEN";
        public const string PRODUCTION_GATEWAY = "https://gateway.example/api/GatewayManager?code=YOUR_FUNCTION_KEY";
        public const string PRODUCTION_INSTANCE = "YOUR_INSTANCE_ID";

        public static string GetDeviceCapabilities(Printer printer)
        {
            // Only the Id of the parsed identifier is passed on to the device manager.
            var printerOid = Oid.StringToOid(printer.PrinterOid);
            var response = BrareTraDeviceManager.GetDeviceCapabilities(printerOid.Id, false);
            var rawCapabilities = response.ReturnValue.DeviceCapabilities;
            var jsonCapabilities = System.Web.Helpers.Json.Encode(rawCapabilities);
            return jsonCapabilities;
        }
    }
}
