using System.Collections.Generic;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.ClientSettings
{
    /// <summary>
    /// A page of the computers the filter finds, with the count of all found.
    /// </summary>
    public class ComputerListViewModel
    {
        public List<ComputerViewModel> Computers { get; set; }
        public bool CanApprove { get; set; }
        public PagingInfo PagingInfo { get; set; }
        public string Filter { get; set; }
        public int Total { get; set; }
    }
}
