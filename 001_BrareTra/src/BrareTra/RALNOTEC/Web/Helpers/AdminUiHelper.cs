using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using Newtonsoft.Json;

namespace BrareTra.RALNOTEC.Web.Helpers
{
    /// <summary>
    /// The data the held jobs page's script binds: its rows with their id, sort and column formats, and
    /// the queue servers and queues it filters by, as JSON.
    /// </summary>
    public static class AdminUiHelper
    {
        /// <summary>A column shown cut to length characters.</summary>
        public static object TruncateFormat(int length)
        {
            return new { type = "truncate", length };
        }

        /// <summary>A column shown as a date and time in the site's culture.</summary>
        public static object DateTimeFormat()
        {
            var format = CultureInfo.CurrentCulture.DateTimeFormat;
            return new { type = "datetime", format = format.ShortDatePattern + " " + format.LongTimePattern };
        }

        public static string GetClientDataBindingJsonFromEnumerable(IEnumerable rows, string idColumn, string sortColumn = null, bool sortDescending = false, IDictionary dataFormats = null)
        {
            return JsonConvert.SerializeObject(new { id = idColumn, sortColumn, sortDescending, formats = dataFormats, rows });
        }

        /// <summary>The queue servers, one entry each: {"id":…,"name":…} without the list's brackets.</summary>
        public static string GetSiteListDataJson()
        {
            var servers = DependencyResolver.Current.GetService<IQueueService>().GetQueueServers();
            return Entries(servers.Select(s => new { id = s.ApiServerId, name = s.Description ?? s.Host }));
        }

        /// <summary>The queues of the named list (held queues only when secureOnly), with their server.</summary>
        public static string GetQueueListDataJson(string listName, bool secureOnly)
        {
            var queues = DependencyResolver.Current.GetService<IQueueService>().GetQueues()
                .Where(q => !secureOnly || q.QueueType == PAQueueType.SecureHold);
            return Entries(queues.Select(q => new { id = q.QueueId, name = q.PrintSpoolName, list = listName, siteId = q.QueueServerId }));
        }

        private static string Entries<T>(IEnumerable<T> items)
        {
            return string.Join(",", items.Select(i => JsonConvert.SerializeObject(i)));
        }
    }
}
