using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.Models.Resources
{
	[DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	public class CostModifier
	{
		private static ResourceManager _resourceManager;

		private static CultureInfo _resourceCulture;

		internal CostModifier()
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

		public static string InvalidPercentageModifier
		{
			get
			{
				return null;
			}
		}

		public static string InvalidUnitCostModifier
		{
			get
			{
				return null;
			}
		}
	}
}
