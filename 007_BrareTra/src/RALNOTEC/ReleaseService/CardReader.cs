using System;
using System.Text;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.IO;
using NLog;

namespace BrareTra.RALNOTEC.ReleaseService
{
	partial class CardReader
	{
		/// <summary>
		/// Also used as the device id on the status label, so the label shows this reader's queue.
		/// </summary>
		int queueId = 0;
		string address = "0.0.0.0";
		int port = 0;
		ICardHandler cardHandler;
		System.Threading.Tasks.Task timerTask;
		byte[] readBuffer;
		byte readState = 0;
		bool isConnecting;
		System.Net.Sockets.Socket socket;
		int activityFlag = 0;
		private static ILogger logger = NLog.LogManager.GetCurrentClassLogger();

		public CardReader(ICardHandler cardHandler)
		{
			this.cardHandler = cardHandler;
		}

		public int QueueId
		{
			get { return queueId; }
			set { queueId = value; }
		}

		public string Address
		{
			get { return address; }
			set { address = value; }
		}

		public int Port
		{
			get { return port; }
			set { port = value; }
		}

		public bool IsConnected
		{
			get { return (null != socket && socket.Connected); }
		}

		public bool IsConnecting
		{
			get { return isConnecting; }
		}

		public void Connect()
		{
			// Cleared so the monitor loop does not count a stale silence against the new
			// connection.
			activityFlag = 0;
			isConnecting = true;

			if (!string.IsNullOrEmpty(address))
			{
				socket = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				socket.BeginConnect(System.Net.IPAddress.Parse(address), port, new AsyncCallback(OnConnect), null);
			}
		}

		public void Disconnect()
		{
			isConnecting = false;

			if (IsConnected)
				logout();

			socket?.Close();
			socket = null;
		}

		public void ResetIfChanged(CardReader newSettings)
		{
			// Only an address or port change tears down the socket; unchanged settings leave a
			// live connection alone.
			if (newSettings.Address != address || newSettings.Port != port)
			{
				if (IsConnected || isConnecting)
				{
					Disconnect();
				}
				address = string.IsNullOrEmpty(newSettings.Address) ? "0.0.0.0" : newSettings.Address;
				port = (0 == newSettings.Port) ? 50000 : newSettings.Port;

				Connect();
			}
		}

		/// <summary>
		/// Every 30s the flag is set to -1; any connect or receive resets it to 0, so two ticks
		/// without data trigger a reconnect.
		/// </summary>
		void MonitorConnection()
		{
			while (IsConnected)
			{
				Task.Delay(30000).Wait();

				if (activityFlag == -1)
				{
					logger.Error("Connection to CardReader failed. Retrying...");
					// Cleared before Connect() so the reconnect starts from a non-connecting
					// state; Connect() sets it again.
					isConnecting = false;
					socket?.Close();
					Connect();
					// Leaves this loop because the new connection has its own socket.
					break;
				}
				else
					activityFlag = -1;
			}
		}

		// when client connects to the card reader, the BeginConnect callback invokes...
		private void OnConnect(IAsyncResult a)
		{
			// Counts the connect attempt as activity for the monitor loop.
			activityFlag = 0;

			if (socket.Connected == true)
			{
				// Wait some time (5s) until reader is started...
				System.Threading.Thread.Sleep(5000);

				LabelDevice oLabel;
				oLabel = new LabelDevice();

				oLabel.DeviceId = this.QueueId;
				oLabel.SetParameterValue(global::PaEngineClient.Label.LabelParameter.Type, BrareTra.RALNOTEC.Device.Label.OutputType.Devic.ToString(), false);
				oLabel.SetSystemParameterValue("DEVICEADDRESS", this.Address, false);
				oLabel.SetSystemParameterValue("DEVICEPORT", this.Port.ToString(), false);

				oLabel.SetParameterValue(global::PaEngineClient.Label.LabelParameter.Text, "!REGDEVID{AVNSTATUS}", false);
				oLabel.SetParameterValue(global::PaEngineClient.Label.LabelParameter.ForeColor, "Yellow", false);

				oLabel.SyncParameters();
				oLabel.FlashOn();

				// One Receive of up to 1024 bytes is assumed to hold the whole prompt; a split
				// prompt will not match.
				byte[] readBuf = new byte[1024];

				// Holds the handler lock so the prompt read and login do not interleave with
				// another reader sharing this handler.
				lock (cardHandler)
				{
					// Get the prompt (Customer)
					// Socket.Receive() blocks until data is available.
					int rs;
					try
					{
						rs = socket.Receive(readBuf, SocketFlags.None);
					}
					catch (Exception ex)
					{
						// A reset or closed connection leaves the reader not logged in.
						logger.Error(ex, "Reading from CardReader failed.");
						return;
					}

					string s = BrareTra.RALNOTEC.Device.StringLib.RecogniseString(System.Text.Encoding.ASCII.GetString(readBuf, 0, rs), null);

					// Login runs only on this exact prompt; any other text leaves the reader
					// connected but not logged in.
					if (s == "\n\rCustomer:")
					{
						login();
					}
				}
			}
			else
			{
				// disconnected stop timer if enabled...
				if (null != timerTask)
				{
					timerTask = null;
				}
			}
		}

		// Called when the card reader sends data; the stream is passed as state to ns.BeginRead...
		private void OnDataReceived(IAsyncResult a)
		{
			// Any completed read, even a close, counts as activity.
			activityFlag = 0;
			NetworkStream ns = (NetworkStream)a.AsyncState; // state of connection this is the arg at ns.BeginRead...!!!

			int bytesRead;
			try
			{
				bytesRead = ns.EndRead(a); //EndRead returns the Number of bytes read...
			}
			catch (Exception ex)
			{
				// A reset or closed connection is handled the same way as a close by the reader.
				logger.Error(ex, "Reading from CardReader failed.");
				bytesRead = 0;
			}

			// Zero bytes means the reader closed the connection: the label turns red and no
			// further read is issued.
			if (0 == bytesRead)
			{
				LabelDevice oLabel;
				oLabel = new LabelDevice();

				oLabel.DeviceId = this.QueueId;
				oLabel.SetParameterValue(global::PaEngineClient.Label.LabelParameter.Type, BrareTra.RALNOTEC.Device.Label.OutputType.Devic.ToString(), false);
				oLabel.SetSystemParameterValue("DEVICEADDRESS", this.Address, false);
				oLabel.SetSystemParameterValue("DEVICEPORT", this.Port.ToString(), false);

				oLabel.SetParameterValue(global::PaEngineClient.Label.LabelParameter.Text, "!REGDEVID{AVNSTATUS}", false);
				oLabel.SetParameterValue(global::PaEngineClient.Label.LabelParameter.ForeColor, "Red", false);

				oLabel.SyncParameters();
				oLabel.FlashOn();

				// disconnected stop timer if enabled...
				if (null != timerTask)
				{
					timerTask = null;
				}
			}
			else
			{
				// Decodes from readBuffer, which must be the same buffer passed to BeginRead.
				var received = System.Text.Encoding.ASCII.GetString(readBuffer, 0, bytesRead);
				BrareTra.RALNOTEC.Device.StringLib.RecogniseString(received, new Action<string, int>((s, arg) =>
				{
					switch (arg)
					{
						// KeyPress: No action required
						case CardReaderReceiveDataType.KeyPress:
							{
								logger.Trace("CardReaderReceiveDataType.KeyPress: " + s);
							}
							break;

						// charlast: Last character
						case CardReaderReceiveDataType.CharLast:
							{
								logger.Trace("CardReaderReceiveDataType.CharLast: " + s);
								// The last character of a card completes the swipe, which goes to
								// the card handler for release.
								var card = cardData.ToString();
								cardData.Clear();
								cardHandler.ProcessCardSwipeAsync(this, card);
							}
							break;

						// chars: Next character (common ACII)
						case CardReaderReceiveDataType.Chars:
							{
								foreach (char c in s)
								{
									logger.Trace("CardReaderReceiveDataType.Chars: " + c);
									cardData.Append(c);
								}
							}
							break;

						// status: Login ok
						case CardReaderReceiveDataType.Status:
							{
								// A status reply ends the session with logout().
								logout();
							}
							break;

						// Unsupported (should not have been received): Ignore
						default:
							{
								logger.Trace("CardReaderReceiveDataType.Unsupported: " + arg);

							}
							break;
					}
				}));

				// don't forget to read again to continue receiving further data...
				ns.BeginRead(readBuffer, 0, readBuffer.Length, OnDataReceived, ns);
			}
		}
	}


}
