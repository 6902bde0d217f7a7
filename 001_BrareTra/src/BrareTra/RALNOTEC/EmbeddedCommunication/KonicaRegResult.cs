/*
 * Carries the outcome of a registration: a KonicaRegResultType value, an app number and a message
 * text, all settable with no checks.
 */
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
	public class KonicaRegResult
	{
		private KonicaRegResultType result;

		/// <summary>
		/// Stays 0 until set; Result likewise starts at the enum's zero value and Message at null.
		/// </summary>
		private int appNumber;

		public KonicaRegResultType Result
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.result;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.result = value;
			}
		}

		public int AppNumber
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.appNumber;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.appNumber = value;
			}
		}

		/// <summary>
		/// The server's answer to the registration.
		/// </summary>
		public string Message { get; set; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public KonicaRegResult()
		{
		}
	}
}
