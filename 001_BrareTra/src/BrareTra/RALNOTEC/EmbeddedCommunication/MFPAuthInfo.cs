using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
	/// <summary>
	/// XmlInclude lets XmlSerializer write and read a KonicaRegInfo where an MFPAuthInfo is
	/// declared.
	/// </summary>
	[XmlInclude(typeof(KonicaRegInfo))]
	public class MFPAuthInfo
	{
		private string ipAddress;

		private string adminPassword;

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

		/// <summary>
		/// The token the app holds on a Xerox device, and the device's address, as the Xerox screen
		/// reaches the device itself.
		/// </summary>
		public string OAuthToken { get; set; }

		public string MFPIPAddressV4 { get; set; }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MFPAuthInfo()
		{
			try
			{
				// The password starts as an empty string, while IPAddress stays null.
				this.adminPassword = "";
			}
			catch
			{
			}
		}
	}
}
