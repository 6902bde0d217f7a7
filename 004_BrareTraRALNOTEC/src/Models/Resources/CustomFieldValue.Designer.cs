using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Models.Resources
{
	[DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	public class CustomFieldValue
	{
		private static ResourceManager _resourceManager;

		private static CultureInfo _resourceCulture;

		internal CustomFieldValue()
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

		public static string InvalidCode
		{
			get
			{
				return null;
			}
		}

		public static string InvalidCodeLength
		{
			get
			{
				return null;
			}
		}

		public static string InvalideDescription
		{
			get
			{
				return null;
			}
		}

		public static string InvalidFieldId
		{
			get
			{
				return null;
			}
		}
	}
}
