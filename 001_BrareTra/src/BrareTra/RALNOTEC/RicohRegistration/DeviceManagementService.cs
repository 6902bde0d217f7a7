/*
 * Declares the state that DeviceManagementService's HTTP methods share: four static XML
 * namespaces, an NLog logger, the operation mode, the prebuilt create-session XML body, and a
 * static Instance field holding one service object.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Linq;
using NLog;
using BrareTra.RALNOTEC.Extensions;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.RicohRegistration
{
    internal partial class DeviceManagementService:BaseService
    {
        private static readonly XNamespace ServiceManagerNamespace;
        private static readonly XNamespace DynamicServiceNamespace;
        private static readonly XNamespace PanelSettingsNamespace;
        private static readonly XNamespace SerializationNamespace;
        private static readonly ILogger Logger;
        private readonly string _operationMode;
        private readonly string _createSessionContent;

        internal static DeviceManagementService Instance;
    }
}
