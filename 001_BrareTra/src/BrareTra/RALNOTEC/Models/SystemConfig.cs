/*
 * System-wide record holding the schema version, setup state, system identifier and logo images;
 * RequiredSchemaVersion always returns zero.
 */
using System;
using Newtonsoft.Json;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace BrareTra.RALNOTEC.Models
{
    public class SystemConfig
    {
		public static int RequiredSchemaVersion
		{
			get
			{
				return 0;
			}
		}

		public int Id { get; set; }

		public int SchemaVersion { get; set; }

		public PASetupState SetupState { get; set; }

		public Guid SystemId { get; set; }

		public ClientLogo ClientLogo { get; set; }

		/// <summary>
		/// The e-mail and report logos are raw bytes, while the client logo is a ClientLogo object.
		/// </summary>
		public byte[] EmailLogo { get; set; }

		public byte[] ReportLogo { get; set; }
	}

}
