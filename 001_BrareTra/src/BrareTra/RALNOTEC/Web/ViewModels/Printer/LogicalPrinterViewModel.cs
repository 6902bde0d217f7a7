/*
 * Holds what a page shows or posts for one logical printer: its id, shared name, host, device name
 * and merge type. Each property is a plain pass-through to its field with no validation
 * attributes, so any values bind. MergeType is an enum and starts at that enum's zero value.
 */
using System.Web.Mvc;
using BrareTra.RALNOTEC.WebResources.Printer;

using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Web.ViewModels.Printer
{

    public class LogicalPrinterViewModel
    {
        #region Fields

        private string _SharedAs;
        private PAPrintMergeType _MergeType;
        private int _LogicalPrinterId;
        private string _Host;
        private string _DeviceName;

        #endregion

        #region Public Properties
        
        public string SharedAs
        {
            get { return _SharedAs; }
            set { _SharedAs = value; }
        }

        public PAPrintMergeType MergeType
        {
            get { return _MergeType; }
            set { _MergeType = value; }
        }

        public int LogicalPrinterId
        {
            get { return _LogicalPrinterId; }
            set { _LogicalPrinterId = value; }
        }

        public string Host
        {
            get { return _Host; }
            set { _Host = value; }
        }

        public string DeviceName
        {
            get { return _DeviceName; }
            set { _DeviceName = value; }
        }

        #endregion
    }

}
