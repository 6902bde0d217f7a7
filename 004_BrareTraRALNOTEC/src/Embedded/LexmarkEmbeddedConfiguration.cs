/*
 * Describes a Lexmark embedded setup: it reports the Lexmark copier type, declares that limits are
 * supported, and holds the device host, client services URL, log level and the registration and
 * unlock flags.
 */
using System;
using SysDebug = System.Diagnostics.Debug;
using SysConsole = System.Diagnostics.Debug;
using SysDiag = System.Diagnostics;
using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.Embedded
{
	public class LexmarkEmbeddedConfiguration : EmbeddedConfiguration
	{
		public override PACopierType Type => PACopierType.Lexmark;

		public override bool SupportsLimits => true;

		public string MFPHostOrIP { get; set; }

		public string ClientServicesUrl { get; set; }

		public LexmarkLogLevel LogLevel { get; set; }

		public bool IsAutomaticallyRegistered { get; set; }

		public bool UnlockOnNetworkDisconnect { get; set; }

		public override ValidateResult Validate()
		{
			return null;
		}
	}

}
