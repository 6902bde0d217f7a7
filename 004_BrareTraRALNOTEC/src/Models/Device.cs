/*
 * Base type for a device record identified by DeviceId within a CompanyId and reached through Host
 * and Port; subclasses may override only Port's accessors.
 */
using System;

namespace BrareTra.RALNOTEC.Models
{
	public abstract class Device
	{
		protected string _port;

		protected string _host;

		public int DeviceId
		{
			get;
			set;
		}

		public int CompanyId
		{
			get;
			set;
		}

		public string Name
		{
			get;
			set;
		}

		public virtual string Port
		{
			get
			{
				return this._port;
			}
			set
			{
				this._port = value;
			}
		}

		public string Host
		{
			get
			{
				return this._host;
			}
			set
			{
				this._host = value;
			}
		}

		public DateTime? DateLastJob
		{
			get;
			set;
		}
	}
}
