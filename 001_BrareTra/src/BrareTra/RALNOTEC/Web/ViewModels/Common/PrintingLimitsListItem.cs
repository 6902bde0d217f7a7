/*
 * Holds a single printing limit as a list item, validated by attributes and able to render itself
 * as compact JSON.
 */
using Newtonsoft.Json;
using BrareTra.Web.Infrastructure;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Web.ViewModels.Common {
    public class PrintingLimitsListItem {
        public int OwnerId { get; set; }
        public string SecondaryKey { get; set; }

        public int LimitId { get; set; }

        /// <summary>
        /// JsonIgnore keeps this getter out of its own serialization, which would otherwise
        /// recurse. Null and default values are dropped, so Type 0 or StopJob false don't appear in
        /// the output.
        /// </summary>
        [JsonIgnore]
        public string FormattedLimit {
            get {
                JsonSerializerSettings jsettings = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore, DefaultValueHandling = DefaultValueHandling.Ignore };
                return JsonConvert.SerializeObject(this, jsettings);
            }
        }

        [Range(0, 999)]
        public int Type { get; set; }
        [RangeWithType(0, 99999999, false, false)]
        public decimal Limit { get; set; }
        [Required]
        public string Title { get; set; }
        [Required]
        public string Message { get; set; }
        public bool StopJob { get; set; }
    }
}
