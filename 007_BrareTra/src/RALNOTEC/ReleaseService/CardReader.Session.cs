using System;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace BrareTra.RALNOTEC.ReleaseService
{
	/// <summary>
	/// The reader's session: its identity, login (start reading swipes) and logout, and the
	/// characters of the card being swiped.
	/// </summary>
	partial class CardReader
	{
		readonly StringBuilder cardData = new StringBuilder();

		/// <summary>
		/// One reader per release queue, so the queue id names it.
		/// </summary>
		public int CardReaderID
		{
			get { return queueId; }
		}

		/// <summary>
		/// The port set for the reader; a reader with none set is not attached.
		/// </summary>
		public int? SerialPort { get; set; }

		public override bool Equals(object obj)
		{
			var other = obj as CardReader;
			return other != null && other.CardReaderID == CardReaderID;
		}

		public override int GetHashCode()
		{
			return CardReaderID;
		}

		// After the prompt the reader sends each swipe; reading goes on until it disconnects.
		void login()
		{
			cardData.Clear();
			readBuffer = new byte[1024];
			var ns = new NetworkStream(socket);
			ns.BeginRead(readBuffer, 0, readBuffer.Length, OnDataReceived, ns);
			timerTask = Task.Run(() => MonitorConnection());
			logger.Info("Card reader {0}:{1} of queue {2} logged in.", address, port, queueId);
		}

		void logout()
		{
			cardData.Clear();
			logger.Info("Card reader {0}:{1} of queue {2} logged out.", address, port, queueId);
		}
	}
}
