using BrareTra.RALNOTEC.JobQueryBuilder;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.WebResources;
using BrareTra.Web.Infrastructure;
using System.Collections.Generic;

namespace BrareTra.RALNOTEC.Web.ViewModels.Shared
{
    public class JobWebGridPage : PA7WebGridPage
    {
        /// <summary>
        /// Columns shown in the grid, in display order.
        /// </summary>
        public List<JobColumn> Columns { get; set; }
        /// <summary>
        /// Supplies the value formatters used to render each column's cells.
        /// </summary>
        public JobSearchResultFormatterFactory FormatterFactory { get; set; }

        /// <summary>The printed file types and their images, for the list's type column: jobs here keep no file type, so none.</summary>
        public Dictionary<string, string> AllPrintedFileTypes { get; } = new Dictionary<string, string>();

        /// <summary>The first day of the week of the date pickers (the culture's, 0 Sunday).</summary>
        public int DateFieldFirstDayOfWeek { get { return (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek; } }

        public JobWebGridPage()
        {
        }
    }
}
