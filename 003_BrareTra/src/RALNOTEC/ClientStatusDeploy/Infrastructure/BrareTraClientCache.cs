using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml.Linq;
using NLog;

namespace BrareTra.RALNOTEC.ClientCommon.IBrareTraClientService
{
    /// <summary>
    /// Keys of the metadata the client keeps from the server.
    /// </summary>
    public static class MetaDataKeys
    {
        public const string CLIENT_DATE_FORMAT = "ClientDateFormat";
    }

    /// <summary>
    /// The client's local cache: its application data folder and the metadata kept there
    /// (MetaData.xml, one element per key).
    /// </summary>
    public static class BrareTraClientCache
    {
        public static string GetApplicationDataPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BrareTra", "ClientStatus");
        }

        public static object GetMetaData(string key, object defaultValue)
        {
            string file = Path.Combine(GetApplicationDataPath(), "MetaData.xml");
            if (!File.Exists(file))
                return defaultValue;
            var element = XDocument.Load(file).Root?.Element(key);
            return element != null ? element.Value : defaultValue;
        }
    }
}

namespace BrareTra.Common.AlleTro
{
    using BrareTra.RALNOTEC.ClientCommon.IBrareTraClientService;

    /// <summary>
    /// Applies the client date format to the UI culture and keeps it current from the cache.
    /// </summary>
    public static class DateFormatHelper
    {
        private static Timer _timer;

        public static void StartTimer(int interval)
        {
            _timer = new Timer(state => FormatDateByCulture(LogManager.GetCurrentClassLogger(),
                BrareTraClientCache.GetMetaData(MetaDataKeys.CLIENT_DATE_FORMAT, "yyyy-MM-dd").ToString()), null, interval, interval);
        }

        public static void FormatDateByCulture(ILogger logger, string dateFormat)
        {
            try
            {
                var culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                culture.DateTimeFormat.ShortDatePattern = dateFormat;
                CultureInfo.DefaultThreadCurrentCulture = culture;
                Thread.CurrentThread.CurrentCulture = culture;
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Unable to apply date format {0}", dateFormat);
            }
        }
    }
}
