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

        public JobWebGridPage()
        {
        }
    }
}
