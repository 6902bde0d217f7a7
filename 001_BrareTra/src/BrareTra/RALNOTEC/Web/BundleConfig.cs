// The precompiled views (namespace ASP) name BundleConfig without its namespace.
global using BundleConfig = BrareTra.RALNOTEC.Web.BundleConfig;
using System.Web;
using System.Web.Optimization;

namespace BrareTra.RALNOTEC.Web {
    public class BundleConfig {

        /// <summary>The script of the Google enable pages: posts their form (Scripts/WebControls.js).</summary>
        public static string WebControlsBundleLocal
        {
            get { return VirtualPathUtility.ToAbsolute("~/Scripts/WebControls.js"); }
        }
        
        /// <summary>
        /// jQuery must come before jQuery UI inside the bundle, since the UI script depends on it.
        /// </summary>
        public static void RegisterBundles(BundleCollection bundles) {

            bundles.Add(new ScriptBundle("~/bundles/jquery").Include(
                        "~/Scripts/jquery-1.10.1.min.js",
                        "~/Scripts/jquery-ui-1.11.2.min.js"));

            bundles.Add(new StyleBundle("~/Content/css").Include(
                      "~/Content/site.css"));

            // the job export column rows' scripts (ASP ColumnListRowFixedWidth): none of this program's
            bundles.Add(new ScriptBundle("~/bundles/JobExport/exporterinfo"));

        }
    }
}
