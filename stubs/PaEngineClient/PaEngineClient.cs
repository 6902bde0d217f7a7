// Stand-in for the PaEngineClient label library, which drives the status label shown on a
// network card reader. That library and the reader displays can't be had here: this keeps the
// label's parameters and writes each label the reader would show to the log.
using System.Collections.Generic;
using System.Linq;

namespace PaEngineClient.Label
{
	public enum LabelParameter
	{
		Type,
		Text,
		ForeColor
	}
}

/// <summary>
/// A status label on a card reader's display.
/// </summary>
public class LabelDevice
{
	static readonly NLog.ILogger logger = NLog.LogManager.GetCurrentClassLogger();
	readonly Dictionary<string, string> parameters = new Dictionary<string, string>();

	public int DeviceId { get; set; }

	public void SetParameterValue(PaEngineClient.Label.LabelParameter parameter, string value, bool sync)
	{
		parameters[parameter.ToString()] = value;
		if (sync)
			SyncParameters();
	}

	public void SetSystemParameterValue(string name, string value, bool sync)
	{
		parameters[name] = value;
		if (sync)
			SyncParameters();
	}

	public void SyncParameters()
	{
		logger.Info("Label of device {0}: {1}", DeviceId, string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
	}

	public void FlashOn()
	{
		logger.Info("Label of device {0} flashes.", DeviceId);
	}
}
