using BrareTra.RALNOTEC.Models;

namespace BrareTra.RALNOTEC.ReleaseProcessor
{
	/// <summary>
	/// Picks the print engine for the kind of data a released job holds.
	/// </summary>
	public partial class Releaser
	{
		private IJobRelease CreateJobRelease(PASecureJobDataType dataType)
		{
			switch (dataType)
			{
				case PASecureJobDataType.EMF:
					return new EMFJobRelease();
				case PASecureJobDataType.PDF:
					return new PDFJobRelease();
				case PASecureJobDataType.XPS:
					return new XPSJobRelease();
				case PASecureJobDataType.DriverXPS:
					return new XPSJobRelease(false);
				default:
					return new RawJobRelease();
			}
		}
	}
}
