/*
 * Describes a release queue on a queue server: its id, display name, server name and URL, and
 * health. Health is kept as an enum but written to XML as an integer element named Health.
 */
namespace BrareTra.RALNOTEC.ClientServices
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;

	public partial class ReleaseQueue : Object
	{
		public String FriendlyName
		{
			get;
			set;
		}

		[XmlIgnore]
		public FenvoVoQueueHealth Health
		{
			get;
			set;
		}

		[XmlElement("Health")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Int32 HealthSerialize
		{
			get
			{
				return (Int32)this.Health;
			}
			set
			{
				// A number not defined in FenvoVoQueueHealth is ignored, so Health keeps its
				// previous value.
				if (Enum.IsDefined(typeof(FenvoVoQueueHealth), value))
				{
					this.Health = (FenvoVoQueueHealth)value;
				}
			}
		}

		public Int32 QueueId
		{
			get;
			set;
		}

		public String QueueServerName
		{
			get;
			set;
		}

		public String QueueServerUrl
		{
			get;
			set;
		}
		
		public ReleaseQueue()
		{

		}
	}
}
