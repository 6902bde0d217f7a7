using BrareTra.RALNOTEC.Models.Resources;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Models.Resources
{
	[DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	public class EmailServerSettings
	{
		private static ResourceManager _resourceManager;

		private static CultureInfo _resourceCulture;

		internal EmailServerSettings()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				return null;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public static Bitmap DefaultEmailLogo
		{
			get
			{
				return null;
			}
		}

		public static string InvalidEmailAddressNotifications
		{
			get
			{
				return null;
			}
		}

		public static string InvalidEmailAddressSystemError
		{
			get
			{
				return null;
			}
		}

		public static string InvalidEmailServerError
		{
			get
			{
				return null;
			}
		}

		public static string InvalidEmailSystemUrl
		{
			get
			{
				return null;
			}
		}
	}
}
