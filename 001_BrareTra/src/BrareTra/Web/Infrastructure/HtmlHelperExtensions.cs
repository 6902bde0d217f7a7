using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using static BrareTra.RALNOTEC.Models.Constants;
using BrareTra.RALNOTEC.Models;
using ConfigurationManager = System.Configuration.ConfigurationManager;

namespace BrareTra.Web.Infrastructure
{
	/// <summary>
	/// The file name differs from the class name; look for UserHtmlHelperExtensions when searching
	/// for this helper.
	/// </summary>
	public static class UserHtmlHelperExtensions
    {
        /// <summary>
        /// Useful helper to return the balance summary information for bw/color allowances
        /// </summary>
        /// <param name="html">The html requesting the summary</param>
        /// <param name="allowanceType">The type of allowance</param>
        /// <param name="bwValue">The bw value</param>
        /// <param name="colorValue">The colour value</param>
	    public static HtmlString UserBalanceSummary(this HtmlHelper html, PAAllowanceType allowanceType, decimal bwValue, decimal colorValue)
	    {
            // Page allowances show only the bw value with a product title; colorValue is ignored
            // on this path.
            if (allowanceType == PAAllowanceType.TotalPages)
            {
                var livePATitle = "PAGE COUNTER 7 LIVE";
                var campusPATitle = "PAGE COUNTER 7 CAMPUS";
                // A missing serverMode setting yields null, which fails the campus check and falls
                // through to the live title.
                var serverMode = ConfigurationManager.AppSettings["serverMode"];
	            
                // The comparison is case-sensitive, so "Campus" in configuration also shows the
                // live title.
                if (serverMode == "campus") //Campus
                {
	                // The format "#,##0.##" groups thousands and keeps up to two decimals, so
	                // 1234.5 becomes "1,234.5" and 1000 becomes "1,000", using the current
	                // culture's separators.
	                return
		                new HtmlString(
			                $"<span class='balance-bw zalnobex'>{bwValue.ToString("#,##0.##")} {campusPATitle}</span>");
                }
	            else //Live
	            {
		            return
			            new HtmlString(
				            $"<span class='balance-bw zalnobex'>{bwValue.ToString("#,##0.##")} {livePATitle}</span>");
	            }
            }
            else
            {
                // Both values use the same grouping format, for example 1500 and 20.25 give "1,500
                // / 20.25".
                return new HtmlString(string.Format("<span class='balance-bw'>{0:#,##0.##}</span> / <span class='balance-color'>{1:#,##0.##}</span>", bwValue, colorValue));
            }
	    }
    }
}
