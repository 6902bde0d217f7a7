/*
 * Wraps a list of paper size view models so they travel as one object.
 */
using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;
using BrareTra.RALNOTEC.Web.ViewModels.Common;

namespace BrareTra.RALNOTEC.Web.ViewModels.PaperSize
{
    public class PaperSizeList
    {
        public List<PaperSizeViewModel> PaperSizes { get; set; }
    }
}
