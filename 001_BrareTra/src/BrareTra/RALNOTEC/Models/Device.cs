/*
 * Abstract base for device records, holding ids, a name, the host and port used to reach the
 * device, and the date of the last job. Port is virtual, and _port and _host are protected, so
 * derived device types can change how the port is read or written, or set both fields directly.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace BrareTra.RALNOTEC.Models
{
    public abstract class Device : IBrareTraModelBase
    {
        private int _deviceId;
        private int _companyId;
        private string _name;
        protected string _port;
        protected string _host;
        private DateTime? _dateLastJob;

        protected Device()
        {
        }

        public int DeviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }
        public int CompanyId
        {
            get { return _companyId; }
            set { _companyId = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public virtual string Port
        {
            get { return _port; }
            set { _port = value; }
        }
        public string Host
        {
            get { return _host; }
            set { _host = value; }
        }
        public DateTime? DateLastJob
        {
            get { return _dateLastJob; }
            set { _dateLastJob = value; }
        }
    }
}
