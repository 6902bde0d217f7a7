/*
 * Marks the Lexmark embedded copier as serializable, adding no members to its base.
 */
using BrareTra.RALNOTEC.Models;
using System;
using SysDebug = System.Diagnostics.Debug;
using SysConsole = System.Diagnostics.Debug;
using SysDiag = System.Diagnostics;

namespace BrareTra.RALNOTEC.Embedded
{
	[Serializable]
	public class LexmarkEmbeddedCopier : EmbeddedCopier
	{
	}
}
