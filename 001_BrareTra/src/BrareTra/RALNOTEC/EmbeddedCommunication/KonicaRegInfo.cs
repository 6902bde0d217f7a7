using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
	/// <summary>
	/// Adds a flag on top of the shared address and admin password.
	/// </summary>
	public class KonicaRegInfo : MFPAuthInfo
	{
		private bool checkExistingAuth;

		public bool CheckExistingAuth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.checkExistingAuth;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.checkExistingAuth = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public KonicaRegInfo()
		{
			try
			{
				// Defaults to false, which is also the value the field would have without this
				// line.
				this.checkExistingAuth = false;
			}
			catch
			{
			}
		}
	}
}
