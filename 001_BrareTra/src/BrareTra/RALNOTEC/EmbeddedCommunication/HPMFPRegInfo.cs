/*
 * Carries the settings for one registration as plain settable properties with no checks: an IP
 * address, an administrator password, whether a card reader is used, and that reader's vendor and
 * product ids.
 */
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
	public class HPMFPRegInfo
	{
		private string ipAddress;

		private string adminPassword;

		/// <summary>
		/// Defaults to false, and the ids below default to 0, because the empty constructor sets
		/// nothing; the strings start as null.
		/// </summary>
		private bool useCardReader;

		/// <summary>
		/// Stored as ushort, so each id fits in 0 to 65535; nothing here ties the ids to
		/// UseCardReader.
		/// </summary>
		private ushort cardReaderVendorId;

		private ushort cardReaderProductId;

		public string IPAddress
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.ipAddress;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.ipAddress = value;
			}
		}

		public string AdminPassword
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.adminPassword;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.adminPassword = value;
			}
		}

		public bool UseCardReader
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.useCardReader;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.useCardReader = value;
			}
		}

		public ushort CardReaderVendorId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.cardReaderVendorId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.cardReaderVendorId = value;
			}
		}

		public ushort CardReaderProductId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.cardReaderProductId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.cardReaderProductId = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HPMFPRegInfo()
		{
		}
	}
}
