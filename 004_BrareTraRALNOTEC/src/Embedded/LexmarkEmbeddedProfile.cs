/*
 * Gives Lexmark its own embedded profile type, with no added members.
 */
using SysDebug = System.Diagnostics.Debug;
using SysConsole = System.Diagnostics.Debug;
using SysDiag = System.Diagnostics;

namespace BrareTra.RALNOTEC.Embedded
{
	public class LexmarkEmbeddedProfile : EmbeddedProfile
	{
	}
}
