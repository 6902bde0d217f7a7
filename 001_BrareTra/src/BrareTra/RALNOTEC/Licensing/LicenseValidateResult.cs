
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
				return base.Success;
			}
		}
		public new bool DoWarning
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
                return base.DoWarning;
			}
		}
		public new PALicenseState ValidState
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
                return base.ValidState;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.ValidState = value;
			}
		}
		public new ProductLicense License
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
                return base.License; 
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.License = value;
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
