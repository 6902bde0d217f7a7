using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using BrareTra.RALNOTEC.Authentication;
using BrareTra.RALNOTEC.ClientServices;
using BrareTra.RALNOTEC.DataLayer;
using BrareTra.RALNOTEC.Models;
using NLog;

namespace BrareTra.RALNOTEC.ReleaseService
{
	internal partial class CardReaderProcessor : ICardHandler
	{
		private readonly IQueueService _queueService;
		private readonly ISettingsRetrieveService _settingsService;
		private readonly IUserService _userService;
		private readonly IWebApiServiceFactory _webApiFactory;
		private readonly string _hostServerName;
		private ApiServer _localWebServer;

		private Task _processTask;
		private EventWaitHandle _dataChanged;
		private bool _stopping;

		private ConcurrentDictionary<int, CardReader> _cardReaders;

		private CancellationTokenSource _timerCancel;
		private static ILogger _logger = LogManager.GetCurrentClassLogger();

		public CardReaderProcessor(String hostServerName)
			: this(
				hostServerName,
				new QueueService(),
				new UserService(),
				new SettingsRetrieveService(),
				new WebApiServiceFactory())
		{
		}

		public CardReaderProcessor(String hostServerName,
			IQueueService queueService,
			IUserService userService,
			ISettingsRetrieveService settingsService,
			IWebApiServiceFactory webApiFactory)
		{
			_queueService = queueService;
			_settingsService = settingsService;
			_userService = userService;
			_webApiFactory = webApiFactory;
			_hostServerName = hostServerName;
			_cardReaders = new ConcurrentDictionary<int, CardReader>();
			_timerCancel = new CancellationTokenSource();
		}

		/// <summary>
		/// Start the card reader processing task
		/// </summary>
		/// <param name="waitHandle"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Start(EventWaitHandle waitHandle)
		{
			if (_processTask != null)
				throw new InvalidOperationException(@"Card reader processor already running");

			_dataChanged = waitHandle;

			_stopping = false;
			_processTask = Task.Run(() =>
			{
				while (!_stopping)
				{
					// Get all card swipe devices in the system
					List<CardReader> cardReaders = RetrieveCardReaders();
					// Attach any new ones that have been added since we woke up. Also
					// Detach any that aren't valid
					var toDetach = _cardReaders.Where(r => !cardReaders.Contains(r.Value)).Select(r => r.Value);
					// Readers without a SerialPort are never attached, so they stay out of
					// _cardReaders and are offered again on every pass.
					var toAttach = cardReaders.Where(r =>
						!_cardReaders.ContainsKey(r.CardReaderID) && r.SerialPort.HasValue);
					foreach (CardReader cardReader in toAttach)
					{
						// Removing before adding keeps a reader whose SerialPort went from unset
						// to set from being attached twice under the same CardReaderID key.
						Remove(cardReader);
						Add(cardReader);
					}

					foreach (CardReader cardReader in toDetach)
						Remove(cardReader);

					// Stop sets _stopping and signals, so the loop exits after this pass without
					// waiting out the one-minute timeout.
					if (_stopping)
						continue;

					_logger.Trace("Next wake-up at {0}", DateTime.Now + TimeSpan.FromMinutes(10));
					// Wakes on a NotifyCardReaderChange signal, a cancelled timer token, or after
					// one minute, whichever comes first; the result is ignored because every
					// wake-up reloads the full list.
					WaitHandle.WaitAny(new WaitHandle[] { _dataChanged, _timerCancel.Token.WaitHandle},
						TimeSpan.FromMinutes(1));
				}
			});
		}

		/// <summary>
		/// Stop the card reader processing task.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Stop()
		{
			_stopping = true;
			NotifyCardReaderChange();
			if (_processTask != null)
			{
				// _processTask is cleared before waiting so a later Start can run again, and so
				// the NotifyCardReaderChange call above it has already signalled the loop.
				var task = _processTask;
				_processTask = null;
				task.Wait();
			}
		}

		/// <summary>
		/// Force the card reader worker task to reload its list of card readers and refetch the held
		/// print jobs for each user
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void NotifyCardReaderChange()
		{

			// Before Start, or after Stop clears _processTask, _dataChanged may be unset and there
			// is no loop to wake, so nothing is signalled.
			if (_processTask == null)
				return;

			// Cancel the current timer task since we have data to load
			_timerCancel.Cancel();

			// Signal the worker thread that it needs to fetch new jobs
            _dataChanged.Set();

			// Reset the event and our cancellation token 
			_dataChanged.Reset();
			// A fresh source is needed because a cancelled token stays signalled; reusing it would
			// make every later wait return at once.
			_timerCancel = new CancellationTokenSource();

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public async Task ProcessCardSwipeAsync(CardReader currentReader, string cardData)
		{
			try
			{
				// Authenticate the user
				Models.User user = this._userService.GetByPINOrCard(cardData, false);
				// A null user means the card matched nobody, so nothing is released and nothing is
				// logged.
				if (user != null)
				{
					_logger.Trace("Attempting release for card reader and user Id: {id}", user.UserId);
					var webapi = _webApiFactory.CreateReleaseService(_localWebServer.ServicesUrl);

					if (await webapi.AuthorizeAsync(PAAuthenticationOption.CardReader, user.NetworkName, cardData).ConfigureAwait(false))

					{
						// Every held job for the user is released to this reader's queue; only a
						// 200 response whose content reports success is logged as released.
						var res = await webapi.ReleaseAllJobsForUserAsync(currentReader.QueueId).ConfigureAwait(false);
						if (res.HttpStatus == System.Net.HttpStatusCode.OK && res.Data != null && res.Data.Success)
						{
							_logger.Log(LogLevel.Trace, "Jobs released to queue {0}", currentReader.QueueId);
						}
					}
				}
			}
			catch (Exception exception)
			{
				// Any failure in authentication, login or release is logged here and not rethrown,
				// so one bad swipe cannot fault the caller.
				_logger.Log(LogLevel.Error, exception);
			}
		}

	}
}
