

using System;
using System.ComponentModel;



using System.Runtime.CompilerServices;


namespace BrareTra.RALNOTEC.Licensing
{
	internal sealed class License
	{
		private string KeyField;
		private int SeatsField;
		private static License EmbeddedLicenseField;

		/// <summary>
		/// Trial that LicenseManager builds when no licence is stored.
		/// </summary>
		internal const int TrialDays = 30;
		internal const int TrialDocumentCount = 1000;
		internal const int TrialPrinterCount = 5;
		internal const int TrialUserCount = 10;

		/// <summary>
		/// Passphrases of stored licence files and user seats. They are hidden in the maker's build
		/// and are not part of these sources; left unset, no stored licence can be decoded or
		/// made here, and LicensingService refuses it.
		/// </summary>
		internal static readonly string L24;
		internal static readonly string L41;
		internal static readonly string L42;

		/// <summary>
		/// The stored licence record as LicenseManager reads it.
		/// </summary>
		public Guid LicenseId { get; set; }
		public string FileContents { get; set; }
		public DateTime DateCreated { get; set; }
		public string Key
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal set
			{
			}
		}
		public int Seats
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal set
			{
			}
		}
		public bool IsEmbedded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
                return true;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public License()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsAvailable()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static License GetInstance()
		{
			return null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AreEqual(object first, object second)
		{
            return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeStatics()
		{
		}
	}
}
