namespace BrareTra.RALNOTEC.ClientServices
{
	using System;

	/// <summary>
	/// Identifiers and payload location returned when a job is submitted for secure release.
	/// </summary>
	public class SecureSubmitResult
	{
		public String JobIdentifier
		{
			get;
			set;
		}

		public String PayloadToken
		{
			get;
			set;
		}

		public String PayloadUrl
		{
			get;
			set;
		}

		public String ReleaseCode
		{
			get;
			set;
		}

		public Int32 SecureJobId
		{
			get;
			set;
		}

		public SecureSubmitResult()
		{
		}

		/// <summary>
		/// The result of the held job (a mobile submission): its id, identifier and release code.
		/// </summary>
		public SecureSubmitResult(Models.SecureJob submitted)
		{
			SecureJobId = submitted.SecureJobId;
			JobIdentifier = submitted.JobIdentifier.ToString();
			ReleaseCode = submitted.ReleaseCode;
		}
	}
}
