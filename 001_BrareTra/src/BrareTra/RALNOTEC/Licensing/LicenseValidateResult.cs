using Ninject;

using BrareTra.RALNOTEC.Models;


using System.Net.Http;

using System.Net.Http.Headers;
using System.Runtime.CompilerServices;



using System.Web;
namespace BrareTra.RALNOTEC.Licensing
{
	internal class LicenseValidateResult : ValidateResult
	{
		private PALicenseState ValidStateField;
		private License LicenseField;
		internal static LicenseValidateResult ValidSuccess;
		public override bool Success
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}
		public bool DoWarning
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
                return true;
			}
		}
		public PALicenseState ValidState
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
                return default(PALicenseState);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
		public License License
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
                return null; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseValidateResult()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		static LicenseValidateResult()
		{
			InitializeStatics();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CheckInstance(object value)
		{
			 return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsAvailable()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static LicenseValidateResult GetInstance()
		{
			return null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeStatics()
		{
		}
	}
}
