/*
 * One row of the spool printer grid, with printer fields as display strings. ToDataGridSource
 * fills it, using Name when LocalName is null.
 */
using System.Collections.Generic;
using System.Web;

namespace BrareTra.RALNOTEC.Web.ViewModels.Queue
{
    public class SpoolPrinterListItemViewModel
    {
        public string LocalName
        {
            get;
            set;
        }

        public string Port
        {
            get;
            set;
        }

        public string Model
        {
            get;
            set;
        }

        public string ShareName
        {
            get;
            set;
        }

        public string Status
        {
            get;
            set;
        }
    }
}
