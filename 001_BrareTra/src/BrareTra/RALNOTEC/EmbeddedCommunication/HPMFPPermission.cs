/*
 * Pairs a unique id with a name as two settable strings. Both stay null until set, because the
 * constructor assigns nothing.
 */
using System.Runtime.CompilerServices;

namespace BrareTra.RALNOTEC.EmbeddedCommunication
{
	public class HPMFPPermission
	{
		private string uniqueId;

		private string name;

		public string UniqueId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.uniqueId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.uniqueId = value;
			}
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.name = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public HPMFPPermission()
		{
		}
	}
}
