/*
 * Holds an identifier, a serial number and a list of HPMFPPermission entries, each entry pairing a
 * unique id with a name.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
	public class HPMFPInfo
	{
		private string deviceIdentifier;

		private string serialNumber;

		private List<HPMFPPermission> permissions;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HPMFPInfo()
		{
			// Starts both strings and the list empty rather than null; the setters accept any
			// value, null included.
			try
			{
				this.deviceIdentifier = "";
				this.serialNumber = "";
				this.permissions = new List<HPMFPPermission>();
			}
			catch
			{
			}
		}

		public string DeviceIdentifier
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.deviceIdentifier;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.deviceIdentifier = value;
			}
		}

		public string SerialNumber
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.serialNumber;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.serialNumber = value;
			}
		}

		public List<HPMFPPermission> Permissions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Returns the held list itself, so a caller that adds to it changes this object.
				return this.permissions;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.permissions = value;
			}
		}
	}
}
