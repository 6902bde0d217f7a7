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

		/// <summary>
		/// The login the authentication application signs in to the device with, the device's address
		/// and administrator password (IPAddress, AdminPassword), and the Konica server that manages it.
		/// </summary>
		public string UserName { get; set; }
		public string Password { get; set; }
		public string IpAddress { get { return IPAddress; } set { IPAddress = value; } }
		public string AdministratorPassword { get { return AdminPassword; } set { AdminPassword = value; } }
		public string IUMKonicaServer { get; set; }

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
