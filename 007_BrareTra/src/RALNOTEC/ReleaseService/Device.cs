using System;

namespace BrareTra.RALNOTEC.Device
{
	/// <summary>
	/// Reads the text a network card reader sends: each swipe is its card characters ended by a
	/// carriage return or line feed.
	/// </summary>
	static class StringLib
	{
		/// <summary>
		/// Returns the text as received. With a callback, hands on each swipe's characters as
		/// <see cref="ReleaseService.CardReaderReceiveDataType.Chars"/>, then its end as
		/// <see cref="ReleaseService.CardReaderReceiveDataType.CharLast"/>.
		/// </summary>
		public static string RecogniseString(string received, Action<string, int> callback)
		{
			if (callback == null)
				return received;
			var start = 0;
			for (var i = 0; i < received.Length; i++)
			{
				if (received[i] != '\r' && received[i] != '\n')
					continue;
				if (i > start)
				{
					callback(received.Substring(start, i - start), ReleaseService.CardReaderReceiveDataType.Chars);
					callback(string.Empty, ReleaseService.CardReaderReceiveDataType.CharLast);
				}
				start = i + 1;
			}
			if (start < received.Length)
				callback(received.Substring(start), ReleaseService.CardReaderReceiveDataType.Chars);
			return received;
		}
	}

	namespace Label
	{
		/// <summary>
		/// Where a status label is shown.
		/// </summary>
		enum OutputType
		{
			Devic
		}
	}
}

namespace BrareTra.RALNOTEC.ReleaseService
{
	/// <summary>
	/// Kinds of data a card reader sends.
	/// </summary>
	static class CardReaderReceiveDataType
	{
		public const int KeyPress = 0;
		public const int CharLast = 1;
		public const int Chars = 2;
		public const int Status = 3;
	}
}
