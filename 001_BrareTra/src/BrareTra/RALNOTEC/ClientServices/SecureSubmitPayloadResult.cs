/*
 * Reports a payload submission's outcome: the AutoReleased and Routed flags, plus the ReleasedTo
 * string.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
	using System;

	public class SecureSubmitPayloadResult
	{
		public Boolean AutoReleased
		{
			get;
			set;
		}

		public Boolean Routed
		{
			get;
			set;
		}

		public String ReleasedTo
		{
			get;
			set;
		}

		public SecureSubmitPayloadResult()
		{
		}
	}
}
