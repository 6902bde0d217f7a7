/*
 * Exporter subclass whose Write override hands each user straight to the base Write.
 */
using System.IO;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.UserImportExport
{
	public class ZalnoBexUserExporter : BaseUserExporter
	{
	    protected override void Write(User user, StreamWriter writer)
	    {
	        base.Write(user, writer);
	    }
	}
}
