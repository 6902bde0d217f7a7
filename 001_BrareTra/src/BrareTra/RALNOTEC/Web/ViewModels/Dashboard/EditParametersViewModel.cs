using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Dashboard
{
    /// <summary>
    /// The parameter form of a dashboard template: its parameters and the values given.
    /// </summary>
    public class EditParametersViewModel
    {
        public Dictionary<string, string> Parameters { get; set; }

        public List<ReportParameter> MetaData { get; set; }

        public bool InlineEditable { get; set; }
    }
}
