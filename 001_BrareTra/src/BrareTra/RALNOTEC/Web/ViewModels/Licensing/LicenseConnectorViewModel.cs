using System;
using System.Web;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Licensing
{
    /// <summary>
    /// View Model for License Connector Summary
    /// </summary>
    public class LicenseConnectorViewModel
    {

        public PACopierType Type { get; set; }

        public string Name { get; set; }
        /// <summary>
        /// Seats is the licensed count for this connector type; Used is how many are taken and may
        /// exceed it.
        /// </summary>
        public int Seats { get; set; }
        public int Used { get; set; }
    }
}
