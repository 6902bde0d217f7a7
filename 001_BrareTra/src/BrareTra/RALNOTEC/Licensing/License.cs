using Ninject.Infrastructure.Language;


using System.ComponentModel;



using System.Runtime.CompilerServices;


namespace BrareTra.RALNOTEC.Licensing
{
	internal sealed class License
	{
		private string KeyField;
		private int SeatsField;
		private static License EmbeddedLicenseField;
		public string Key
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal set
			{
			}
		}
		public int Seats
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return 0;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal set
			{
			}
		}
		public bool IsEmbedded
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
                return true;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public License()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsAvailable()
		{
			return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static License GetInstance()
		{
			return null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool AreEqual(object first, object second)
		{
            return true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeStatics()
		{
		}
	}
}
