/*
 * Holds a server's host and default payload path as plain strings.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
	using System;

	public class ServerInfo
	{
		public String DefaultPayloadPath
		{
			get;
			set;
		}

		public String Host
		{
			get;
			set;
		}

		public ServerInfo()
		{
		}
	}
}
