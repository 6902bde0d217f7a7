/*
 * RegisterGlobalFilters adds no filters and leaves the collection unchanged.
 */
using System.Web;
using System.Web.Mvc;

namespace BrareTra.RALNOTEC.Web {
    public class FilterConfig {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters) {
        }
    }
}
