/*
 * Maintains a WebSocket session with an instant-messaging server, authenticated by username only.
 * It lets callers join fixture channels and send questions, answers and message-status changes,
 * and turns incoming JSON into typed events. ConnectAsync resets state and awaits a throttled
 * retry loop, which repeats ConnectInternal until the server confirms authentication. OnClose
 * restarts that loop unless the caller closed the socket, and the loop rejoins the channels held
 * before the drop. Every outgoing message is recorded by CorrelationId in _sentMessages, and
 * server replies with the same id update its status. Sending requires both _isRunning and
 * _isAuthenticated, so ConnectAsync must complete first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.InstantMessaging.Client.Events;
using QuadeTra.LiveStats.InstantMessaging.Client.Exceptions;
using QuadeTra.LiveStats.InstantMessaging.DataContracts;
using QuadeTra.LiveStats.InstantMessaging.DataContracts.ClientMessage;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;
using QuadeTra.LiveStats.Utils.Throttling;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using ErrorEventArgs = WebSocketSharp.ErrorEventArgs;
using QuadeTra.LiveStats.InstantMessaging.DataContracts.PredefinedMessages;
using QuadeTra.LiveStats.InstantMessaging.Client.DataContracts;
using QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage;
using ClientMessage = QuadeTra.LiveStats.InstantMessaging.DataContracts.ClientMessage;
using ServerMessage = QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage;
using MessageType = QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage.MessageType;

namespace QuadeTra.LiveStats.InstantMessaging.Client
{
	public sealed class InstantMessagingClient : IInstantMessagingClient
	{
		private readonly string                          _apiUrl;
		private readonly TimeSpan                        _maxWaitTimeForAuthentication;
		private readonly ThrottlingDelayCalculator       _throttlingDelayCalculator;
		private          WebSocket                       _client;
		/// <summary>
		/// Set true only by a successful AuthenticatedMessage and cleared by OnClose;
		/// WaitForAuthenticated polls it and ValidateCanSendMessages requires it.
		/// </summary>
		private          bool                            _isAuthenticated;
		/// <summary>
		/// Written from several paths: ConnectInternal (socket IsAlive), OnOpen, OnClose,
		/// DisconnectAsync and the authentication timeout.
		/// </summary>
		private          bool                            _isRunning;
		private          bool                            _requestHistory;
		/// <summary>
		/// Set before every deliberate Close so that OnClose skips starting a reconnect loop.
		/// </summary>
		private          bool                            _userInitiatedDisconnect;
		private          string                          _username;
		/// <summary>
		/// Guarded by _reconnectLockObject; while true, further InitiateReconnect calls return at
		/// once, so OnClose during an attempt does not start a second loop.
		/// </summary>
		private          bool                            _reconnectTaskStarted;
		private readonly object                          _reconnectLockObject;
		private readonly object                          _sentMessagesLockObject;
		/// <summary>
		/// Keyed by the CorrelationId of each sent message; null until the first ConnectAsync, and
		/// in that state Send and SetSentMessageStatus do nothing with it.
		/// </summary>
		private          Dictionary<Guid, Message>       _sentMessages;
		/// <summary>
		/// Fixtures currently joined; InitiateReconnect copies it before reconnecting so it can
		/// rejoin them afterwards.
		/// </summary>
		private          HashSet<int>                    _joinedChannels;
		/// <summary>
		/// Created anew by each ConnectAsync and cancelled by DisconnectAsync to end the reconnect
		/// loop.
		/// </summary>
		private          CancellationTokenSource         _reconnectTaskCancellationToken;
		private          IntervalAction                  _keepAliveIntervalAction;
		private readonly TimeSpan                        _keepAliveRefreshInterval;
		private readonly ILogger<InstantMessagingClient> _logger;

		public event EventHandler<AcknowledgedEventArgs>  AcknowledgementReceived;
		public event EventHandler<AnswerReceivedEventArgs>    AnswerReceived;
		public event EventHandler<MessageUpdatedEventArgs>    MessageUpdated;
		public event EventHandler<AuthenticatedEventArgs>     Authenticated;
		public event EventHandler<Events.ErrorEventArgs>      ErrorReceived;
		public event EventHandler<HistoryReceivedEventArgs>   HistoryReceived;
		public event EventHandler<QuestionReceivedEventArgs>  QuestionReceived;

		/// <summary>
		/// ReadOnlyDictionary wraps the live dictionary instead of copying it, so status changes
		/// made later by server replies appear through the returned view.
		/// </summary>
		public IReadOnlyDictionary<Guid, Message> SentMessages
			=> _sentMessages is null
				? ReadOnlyDictionary<Guid, Message>.Empty
				: new ReadOnlyDictionary<Guid, Message>(_sentMessages);

		/// <summary>
		/// Same as the other constructor, but with the default throttling calculator from
		/// ThrottlingDelayCalculatorFactory.
		/// </summary>
		public InstantMessagingClient(ILogger<InstantMessagingClient> logger,
			string apiUrl,
			TimeSpan maxWaitTimeForAuthentication,
			int keepAliveMessageIntervalSeconds = 30
		) : this(logger,
			apiUrl,
			maxWaitTimeForAuthentication,
			ThrottlingDelayCalculatorFactory.Default(),
			keepAliveMessageIntervalSeconds)
		{
		}

		public InstantMessagingClient(ILogger<InstantMessagingClient> logger,
			string apiUrl,
			TimeSpan maxWaitTimeForAuthentication,
			ThrottlingDelayCalculator throttlingDelayCalculator,
			int keepAliveMessageIntervalSeconds = 30
		)
		{
			_logger = logger;
			_apiUrl = apiUrl;
			_isRunning = false;
			_isAuthenticated = false;
			_requestHistory = false;
			_userInitiatedDisconnect = false;
			_maxWaitTimeForAuthentication = maxWaitTimeForAuthentication;
			_throttlingDelayCalculator = throttlingDelayCalculator;
			// Used as the period passed to IntervalAction.StartNew for pings once authenticated.
			_keepAliveRefreshInterval = keepAliveMessageIntervalSeconds.Seconds();
			_reconnectTaskStarted = false;
			_reconnectLockObject = new object();
			_sentMessagesLockObject = new object();
		}

		/// <summary>
		/// The flag is set before Close, so an OnClose raised by this Close returns without
		/// reconnecting. The reconnect token and keep-alive action are not touched here.
		/// </summary>
		public void Dispose()
		{
			_userInitiatedDisconnect = true;
			_client?.Close();
			_client = null;
		}

		/// <summary>
		/// Returns immediately while a connection is live. Otherwise it resets all session state,
		/// including sent-message tracking and joined channels, and awaits the reconnect loop. That
		/// loop completes only after a connect and authentication succeed, or after DisconnectAsync
		/// cancels it.
		/// </summary>
		public async Task ConnectAsync(string username, bool requestHistory)
		{
			if (_isRunning)
			{
				return;
			}

			_reconnectTaskCancellationToken = new CancellationTokenSource();
			_isRunning = false;
			_isAuthenticated = false;
			_userInitiatedDisconnect = false;
			_sentMessages = new Dictionary<Guid, Message>();
			_joinedChannels = new HashSet<int>();
			_username = username;
			_requestHistory = requestHistory;

			await InitiateReconnect();
		}

		/// <summary>
		/// Creates a fresh socket for each attempt. Handlers are attached before Connect, so OnOpen
		/// sends the AuthMessage as soon as the socket opens. Any exception thrown here makes the
		/// reconnect loop lengthen its delay. The delay resets only after the server confirms
		/// authentication.
		/// </summary>
		private async Task ConnectInternal()
		{
			_client = new WebSocket(_apiUrl);
			_client.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
			_client.OnMessage += (_, e) => OnMessage(e);
			_client.OnError += OnError;
			_client.OnClose += OnClose;
			// Reads _username when the socket opens, so the username given to the most recent
			// ConnectAsync is used.
			_client.OnOpen += (_, _) => OnOpen(_username);
			_client.Connect();
			_isRunning = _client.IsAlive;

			if (_isRunning is false)
			{
				throw new InstantMessagingClientException("Failed to connect.");
			}

			await WaitForAuthenticated();
			_throttlingDelayCalculator.Reset();
		}

		/// <summary>
		/// Polls every 100 ms, adding the interval to a running total. Example: with a 5 s limit,
		/// 5.0 s is not greater than the limit, so the exception comes on the 51st poll, after
		/// about 5.1 s.
		/// </summary>
		private async Task WaitForAuthenticated()
		{
			var timeWaited = TimeSpan.Zero;
			var refreshInterval = TimeSpan.FromMilliseconds(100);

			while (_isAuthenticated is false)
			{
				await Task.Delay(refreshInterval);
				timeWaited = timeWaited.Add(refreshInterval);

				if (timeWaited > _maxWaitTimeForAuthentication)
				{
					// This closes only the socket of this attempt. The resulting close does not start
					// a second reconnect, because the reconnect loop that made this attempt is running.
					_client?.Close();
					_isRunning = false;

					throw new InstantMessagingClientException("Failed to connect and authenticate in given time.");
				}
			}
		}

		/// <summary>
		/// Runs on every socket close, whether from the server, Dispose, DisconnectAsync, failed
		/// authentication or a timeout. Both flags are cleared first, so sends are refused until a
		/// new authentication succeeds. The reconnect is started without being awaited, since this
		/// is an event handler.
		/// </summary>
		private void OnClose(object sender, CloseEventArgs e)
		{
			_isRunning = false;
			_isAuthenticated = false;
			_keepAliveIntervalAction?.Dispose();

			if (_userInitiatedDisconnect)
			{
				return;
			}

			_ = InitiateReconnect();
		}
		
		/// <summary>
		/// Any previous keep-alive action is stopped first. Repeated authentications after
		/// reconnects therefore leave only one ping schedule running from this client.
		/// </summary>
		private void StartKeepAliveTask()
		{
			StopKeepAliveTask();
			_logger.LogInformation("Starting keep-alive task...");
			_keepAliveIntervalAction = IntervalAction.StartNew(_keepAliveRefreshInterval, SendKeepAlive);
		}
		
		private void StopKeepAliveTask()
		{
			_logger.LogInformation("Stopping keep-alive task.");

			if (_keepAliveIntervalAction is null)
			{
				return;
			}

			try
			{
				_keepAliveIntervalAction.Dispose();
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Exception caught while disposing keep-alive task.");
			}
			finally
			{
				_keepAliveIntervalAction = null;
			}
		}

		/// <summary>
		/// A loop that is already running wins: the early return leaves it to finish. Inside the
		/// task, each pass waits the calculator's current delay and tries ConnectInternal. A
		/// failure increments the delay and loops again. The loop ends once the client is running
		/// or authenticated, or once the token is cancelled. Unless cancelled, it then rejoins the
		/// remembered fixtures.
		/// </summary>
		private async Task InitiateReconnect()
		{
			lock (_reconnectLockObject)
			{
				if (_reconnectTaskStarted)
				{
					return;
				}
			}

			await Task.Run(async () =>
			{
				lock (_reconnectLockObject)
				{
					_reconnectTaskStarted = true;
				}

				// Snapshot taken before any reconnect. Example: fixtures {7, 12} joined before a
				// drop are each joined again once authenticated, with history queries too if
				// _requestHistory is set.
				var channelsToJoin = new HashSet<int>(_joinedChannels ?? Enumerable.Empty<int>());
				var cancellationToken = _reconnectTaskCancellationToken?.Token ?? CancellationToken.None;

				while (_isRunning is false && _isAuthenticated is false && cancellationToken.IsCancellationRequested is false)
				{
					try
					{
						// Cancelling the token during this delay throws; the catch then logs and
						// increments, and the while condition ends the loop.
						await Task.Delay(_throttlingDelayCalculator.GetDelay(), cancellationToken);
						await ConnectInternal();
					}
					catch (Exception ex)
					{
						_throttlingDelayCalculator.Increment();
						_logger.LogError(ex, "Failed to reconnect IMT.");
					}
				}

				lock (_reconnectLockObject)
				{
					_reconnectTaskStarted = false;
				}

				if (cancellationToken.IsCancellationRequested)
				{
					return;
				}

				// JoinFixtureAsync adds each id back to _joinedChannels; being a HashSet, it keeps
				// no duplicates.
				foreach (var fixtureId in channelsToJoin)
				{
					await JoinFixtureAsync(fixtureId);
				}
			}, _reconnectTaskCancellationToken?.Token ?? CancellationToken.None);
		}

		private void OnError(object sender, ErrorEventArgs e)
		{
			_logger.LogError(e.Exception, "Error occured in IMT WS connection.");
		}

		/// <summary>
		/// Sets the flag before Close so OnClose does not reconnect, and cancels any running retry
		/// loop. Clearing the channels means nothing is rejoined later. All of this runs
		/// synchronously, so an already completed task is returned.
		/// </summary>
		public Task DisconnectAsync()
		{
			_userInitiatedDisconnect = true;
			_client?.Close();
			_isRunning = false;
			_joinedChannels?.Clear();
			_reconnectTaskCancellationToken?.Cancel();
			_keepAliveIntervalAction?.Dispose();

			return Task.CompletedTask;
		}

		private void OnOpen(string username)
		{
			_isRunning = true;
			Authenticate(username);
		}

		/// <summary>
		/// AuthKey is sent as null. The message goes through Send, so the reply's CorrelationId
		/// marks this entry Sent or Failed in OnAuthenticated.
		/// </summary>
		private void Authenticate(string username)
		{
			if (_isRunning is false)
			{
				throw new InstantMessagingClientException("Client is not connected.");
			}

			var authMessage = new AuthMessage
			{
				Username = username,
				AuthKey = null,
				CorrelationId = Guid.NewGuid()
			};

			Send(authMessage);
		}

		/// <summary>
		/// The fixture id is recorded only after validation passes, so a refused join is not
		/// rejoined on reconnect. When history is requested, a second message with its own
		/// CorrelationId follows, and its reply raises HistoryReceived.
		/// </summary>
		public Task JoinFixtureAsync(int fixtureId)
		{
			ValidateCanSendMessages();

			var joinFixtureMessage = new JoinFixtureMessage
			{
				FixtureId = fixtureId,
				CorrelationId = Guid.NewGuid()
			};
			Send(joinFixtureMessage);
			_joinedChannels?.Add(fixtureId);

			if (_requestHistory)
			{
				var historyQueryMessage = new HistoryQueryMessage
				{
					FixtureId = fixtureId,
					CorrelationId = Guid.NewGuid()
				};
				Send(historyQueryMessage);
			}

			return Task.CompletedTask;
		}

		/// <summary>
		/// The id is removed before sending, so a reconnect that starts afterwards does not rejoin
		/// this fixture.
		/// </summary>
		public Task LeaveFixtureAsync(int fixtureId)
		{
			ValidateCanSendMessages();
			_joinedChannels?.Remove(fixtureId);

			var leaveFixtureMessage = new LeaveFixtureMessage
			{
				FixtureId = fixtureId,
				CorrelationId = Guid.NewGuid()
			};
			Send(leaveFixtureMessage);

			return Task.CompletedTask;
		}

		public Task SendQuestionAsync(int fixtureId, PredefinedQuestion question)
		{
			ValidateCanSendMessages();

			var questionMessage = new ClientMessage.QuestionMessage
			{
				Question = question,
				FixtureId = fixtureId,
				CorrelationId = Guid.NewGuid()
			};
			Send(questionMessage);

			return Task.CompletedTask;
		}

		public Task SendAnswerAsync(int fixtureId, PredefinedAnswer answer, Guid questionId)
		{
			ValidateCanSendMessages();

			var answerMessage = new ClientMessage.AnswerMessage
			{
				Answer = answer,
				QuestionId = questionId,
				FixtureId = fixtureId,
				CorrelationId = Guid.NewGuid()
			};

			Send(answerMessage);
			_logger.LogInformation("[{fixtureId}] IMT Answer sent. Message: [{answer}], question id: [{questionId}].",
				fixtureId,
				answer,
				questionId);

			return Task.CompletedTask;
		}

		/// <summary>
		/// Reports Seen for a received message; the Delivered receipt is sent separately by
		/// SendMessageDelivered.
		/// </summary>
		public Task SendMessageSeenAsync(int fixtureId, Guid messageId)
		{
			ValidateCanSendMessages();
			var message = new ChangeMessageStatusMessage
			{
				FixtureId = fixtureId,
				MessageId = messageId,
				MessageStatus = InstantMessaging.DataContracts.MessageStatus.Seen,
				CorrelationId = Guid.NewGuid()
			};
			Send(message);
			_logger.LogInformation("[{fixtureId}] Message seen sent for message [{messageId}].", fixtureId, messageId);

			return Task.CompletedTask;
		}

		/// <summary>
		/// Also called by OnQuestion for each incoming question, so delivery receipts for questions
		/// need no action from the caller.
		/// </summary>
		public Task SendMessageDelivered(int fixtureId, Guid messageId)
		{
			ValidateCanSendMessages();
			var message = new ChangeMessageStatusMessage
			{
				FixtureId = fixtureId,
				MessageId = messageId,
				MessageStatus = InstantMessaging.DataContracts.MessageStatus.Delivered,
				CorrelationId = Guid.NewGuid()
			};
			Send(message);
			_logger.LogInformation("[{fixtureId}] Message delivered sent for message [{messageId}].", fixtureId, messageId);

			return Task.CompletedTask;
		}

		/// <summary>
		/// Reads only the "messageType" property at first. It then deserializes the full text again
		/// into the matching server message type and passes it to a handler. Unlisted message types
		/// are ignored without logging. Parse, conversion and deserialization failures are all
		/// caught and logged with the raw text.
		/// </summary>
		private void OnMessage(MessageEventArgs e)
		{
			try
			{
				var jobject = JObject.Parse(e.Data);
				var found = jobject.GetValue("messageType");

				if (found is null || found.ToString().IsNullOrEmpty())
				{
					_logger.LogError("Unexpected message received from IMT api. Failed to deserialize. Message: {message}.", e.Data);

					return;
				}

				// Json.NET converts the token to the MessageType enum and throws if it cannot,
				// which the catch below logs.
				var messageType = found.ToObject(typeof(MessageType));

				switch (messageType)
				{
					case MessageType.AuthenticatedMessage:    OnAuthenticated(DeserializeMessage<AuthenticatedMessage>(e.Data));                      break;
					case MessageType.QuestionMessage:         OnQuestion(DeserializeMessage<ServerMessage.QuestionMessage>(e.Data));                  break;
					case MessageType.AnswerMessage:           OnAnswer(DeserializeMessage<ServerMessage.AnswerMessage>(e.Data));                      break;
					case MessageType.MessageUpdated:   OnMessageUpdated(DeserializeMessage<ServerMessage.MessageUpdated>(e.Data));             break;
					case MessageType.History:          OnHistory(DeserializeMessage<HistoryMessage>(e.Data));                                  break;
					case MessageType.AcknowledgementMessage:     OnAcknowledged(DeserializeMessage<AcknowledgedMessage>(e.Data));                        break;
					case MessageType.ErrorMessage:            OnError(DeserializeMessage<ErrorMessage>(e.Data));                                      break;
				}
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Failed to deserialize response from IMT api. Message: {message}.", e.Data);
			}
		}

		/// <summary>
		/// On success, setting the flag releases WaitForAuthenticated. Pings then start and the
		/// AuthMessage entry is marked Sent. On failure the entry is marked Failed and the socket
		/// closed. OnClose then clears the state, and the waiting attempt runs out its time limit
		/// before the loop retries.
		/// </summary>
		private void OnAuthenticated(AuthenticatedMessage message)
		{
			if (message.Successful)
			{
				_isAuthenticated = true;
				StartKeepAliveTask();
				SetSentMessageStatus(message.CorrelationId, MessageStatus.Sent);

				try
				{
					Authenticated?.Invoke(this, new AuthenticatedEventArgs {Successful = message.Successful});
				}
				catch
				{
					// ignore
				}
			}
			else
			{
				SetSentMessageStatus(message.CorrelationId, MessageStatus.Failed);
				_client?.Close();
			}
		}

		/// <summary>
		/// Raises QuestionReceived and then sends a Delivered receipt for the question's MessageId.
		/// Both share one try, so an exception from a subscriber skips the receipt.
		/// </summary>
		private void OnQuestion(ServerMessage.QuestionMessage message)
		{
			SetSentMessageStatus(message.CorrelationId, MessageStatus.Delivered);

			try
			{
				_logger.LogInformation("[{fixtureId}] IMT Question received. message: [{question}], sender name: [{senderName}].",
					message.FixtureId,
					message.Question,
					message.SenderName);

				QuestionReceived?.Invoke(this,
					new QuestionReceivedEventArgs
					{
						QuestionMessage = Translate(message)
					});

				SendMessageDelivered(message.FixtureId, message.MessageId);
			}
			catch
			{
				// ignore
			}
		}

		/// <summary>
		/// Logs before the try, then marks the tracked entry Delivered and raises AnswerReceived;
		/// subscriber exceptions are swallowed.
		/// </summary>
		private void OnAnswer(ServerMessage.AnswerMessage message)
		{
			_logger.LogInformation("[{fixtureId}] IMT Answer received. message: [{answer}], sender name: [{senderName}].",
				message.FixtureId,
				message.Answer,
				message.SenderName);

			SetSentMessageStatus(message.CorrelationId, MessageStatus.Delivered);

			try
			{
				AnswerReceived?.Invoke(this,
					new AnswerReceivedEventArgs
					{
						Answer = Translate(message)
					});
			}
			catch
			{
				// ignore
			}
		}

		/// <summary>
		/// Unlike questions and answers, the server message is passed to subscribers as-is, without
		/// Translate.
		/// </summary>
		private void OnMessageUpdated(ServerMessage.MessageUpdated message)
		{
			_logger.LogInformation("[{fixtureId}] IMT Message updated received. Message: [{messageId}], delivered: [{deliveredTimeStamp}] seen: [{seenTimestamp}].",
				message.FixtureId,
				message.MessageId,
				message.DeliveredTimeStamp,
				message.SeenTimestamp);

			SetSentMessageStatus(message.CorrelationId, MessageStatus.Delivered);

			try
			{
				MessageUpdated?.Invoke(this,
					new MessageUpdatedEventArgs
					{
						Message = message
					});
			}
			catch
			{
				// ignore
			}
		}

		/// <summary>
		/// Both the answers and the questions in the history are converted with Translate into the
		/// client-side contracts.
		/// </summary>
		private void OnHistory(HistoryMessage message)
		{
			SetSentMessageStatus(message.CorrelationId, MessageStatus.Delivered);

			try
			{
				HistoryReceived?.Invoke(this,
					new HistoryReceivedEventArgs
					{
						Answers = message.Answers
							.Select(Translate)
							.ToArray(),
						Questions = message.Questions
							.Select(Translate)
							.ToArray()
					});
			}
			catch
			{
				// ignore
			}
		}

		/// <summary>
		/// The event's MessageId is the CorrelationId, matching the keys of SentMessages.
		/// </summary>
		private void OnAcknowledged(AcknowledgedMessage message)
		{
			SetSentMessageStatus(message.CorrelationId, MessageStatus.Sent);

			try
			{
				AcknowledgementReceived?.Invoke(this, new AcknowledgedEventArgs {MessageId = message.CorrelationId});
			}
			catch
			{
				// ignore
			}
		}

		/// <summary>
		/// Overload for server ErrorMessage replies, separate from the socket OnError handler
		/// above. It marks the matching sent message Failed.
		/// </summary>
		private void OnError(ErrorMessage message)
		{
			SetSentMessageStatus(message.CorrelationId, MessageStatus.Failed);

			try
			{
				ErrorReceived?.Invoke(this,
					new Events.ErrorEventArgs
					{
						MessageId = message.CorrelationId,
						Message = message.Message,
						ErrorCode = message.Code
					});
			}
			catch
			{
				// ignore
			}
		}

		/// <summary>
		/// Connection is checked before authentication, so a closed socket always reports "not
		/// connected".
		/// </summary>
		private void ValidateCanSendMessages()
		{
			if (_isRunning is false)
			{
				throw new InstantMessagingClientException("Client is not connected.");
			}

			if (_isAuthenticated is false)
			{
				throw new InstantMessagingClientException("Client is not not authenticated.");
			}
		}

		/// <summary>
		/// Json.NET returns null for JSON text that is just "null", and that case is turned into an
		/// exception for OnMessage to log.
		/// </summary>
		private static TMessage DeserializeMessage<TMessage>(string data) where TMessage : ServerMessage.MessageBase
		{
			var message = JsonConvert.DeserializeObject<TMessage>(data);

			return message ?? throw new InstantMessagingClientException("Client received unknown message.");
		}

		/// <summary>
		/// Maps the server contract to the client contract, including DeliveredTimeStamp to
		/// DeliveredTimestamp.
		/// </summary>
		private static DataContracts.AnswerMessage Translate(ServerMessage.AnswerMessage message) => new()
		{
			Answer = message.Answer,
			CorrelationId = message.CorrelationId,
			MessageId = message.MessageId,
			QuestionId = message.QuestionId,
			FixtureId = message.FixtureId,
			Timestamp = message.Timestamp,
			SenderName = message.SenderName,
			SeenTimestamp = message.SeenTimestamp,
			DeliveredTimestamp = message.DeliveredTimeStamp
		};

		private static DataContracts.QuestionMessage Translate(ServerMessage.QuestionMessage message) => new()
		{
			Question = message.Question,
			CorrelationId = message.CorrelationId,
			MessageId = message.MessageId,
			FixtureId = message.FixtureId,
			Timestamp = message.Timestamp,
			SenderName = message.SenderName,
			SeenTimestamp = message.SeenTimestamp,
			DeliveredTimestamp = message.DeliveredTimeStamp
		};

		/// <summary>
		/// The entry is recorded before the socket send, so a reply can find it. Dictionary.Add
		/// throws on a repeated key, which each caller avoids by using a new Guid. With no socket,
		/// the message is still recorded but nothing is sent.
		/// </summary>
		private void Send<T>(T message) where T : ClientMessage.MessageBase
		{
			lock (_sentMessagesLockObject)
			{
				_sentMessages?.Add(message.CorrelationId, new Message(message));
			}

			_client?.Send(JsonConvert.SerializeObject(message));
		}

		/// <summary>
		/// Ids that are not in the dictionary are ignored, for example server messages whose
		/// CorrelationId did not come from this client.
		/// </summary>
		private void SetSentMessageStatus(Guid messageId, MessageStatus status)
		{
			lock (_sentMessagesLockObject)
			{
				if (_sentMessages is not null && _sentMessages.TryGetValue(messageId, out var message))
				{
					message.SetStatus(status);
				}
			}
		}

		/// <summary>
		/// Called on each keep-alive tick; it skips sending while disconnected or unauthenticated.
		/// Send failures are logged here instead of being thrown to IntervalAction.
		/// </summary>
		private void SendKeepAlive()
		{
			try
			{
				if (!_isAuthenticated || !_isRunning)
				{
					return;
				}

				var pingMessage = new PingMessage
				{
					CorrelationId = Guid.NewGuid()
				};
				Send(pingMessage);
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Failure sending keep-alive message.");
			}
		}
	}
}
