using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Models.Resources
{
	[DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	internal class AnonymousUser
	{
		private static ResourceManager _resourceManager;

		private static CultureInfo _resourceCulture;

		internal AnonymousUser()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				return null;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		internal static string UserName
		{
			get
			{
				return null;
			}
		}
	}
}
