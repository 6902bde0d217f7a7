/*
 * Builds this server's card reader list from its release queues, and attaches or detaches readers
 * in the shared _cardReaders map, connecting on attach and disconnecting on detach.
 */
using System.Collections.Generic;
using System.Linq;

namespace BrareTra.RALNOTEC.ReleaseService
{
	/// <summary>
	/// The card readers of this server: one per release queue with a reader address, attached
	/// (connected) and detached as the queues change.
	/// </summary>
	internal partial class CardReaderProcessor
	{
		/// <summary>
		/// Also stores the server in _localWebServer, and an unknown server gives an empty list. A
		/// queue whose port is null gets 50000 for both Port and SerialPort, while a port of 6000
		/// gives 6000 to both.
		/// </summary>
		List<CardReader> RetrieveCardReaders()
		{
			_localWebServer = _queueService.GetQueueServer(_hostServerName);
			if (_localWebServer == null)
				return new List<CardReader>();
			return _queueService.GetQueuesWithReadersForServer(_localWebServer.ApiServerId)
				.Where(q => !string.IsNullOrEmpty(q.ReleaseCardReaderIPAddress))
				.Select(q => new CardReader(this)
				{
					QueueId = q.QueueId,
					Address = q.ReleaseCardReaderIPAddress,
					Port = q.ReleaseCardReaderIPPort ?? 50000,
					SerialPort = q.ReleaseCardReaderIPPort ?? 50000
				})
				.ToList();
		}

		void Add(CardReader cardReader)
		{
			// Keyed by CardReaderID: a reader whose ID is already present is neither added nor
			// connected.
			if (_cardReaders.TryAdd(cardReader.CardReaderID, cardReader))
			{
				_logger.Info("Attaching card reader {0}:{1} of queue {2}.", cardReader.Address, cardReader.Port, cardReader.QueueId);
				cardReader.Connect();
			}
		}

		void Remove(CardReader cardReader)
		{
			CardReader attached;
			// Disconnects the instance that was attached, which may differ from the one passed in
			// with the same ID.
			if (_cardReaders.TryRemove(cardReader.CardReaderID, out attached))
			{
				_logger.Info("Detaching card reader {0}:{1} of queue {2}.", attached.Address, attached.Port, attached.QueueId);
				attached.Disconnect();
			}
		}
	}
}
