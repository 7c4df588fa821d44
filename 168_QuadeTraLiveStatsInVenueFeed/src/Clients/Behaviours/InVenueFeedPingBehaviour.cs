using System;

using QuadeTra.Logging;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;

namespace QuadeTra.LiveStats.InVenueFeed.Clients.Behaviours
{
    /// <summary>
    /// An in-venue feed client behaviour that monitors traffic on the client and sends a <see cref="PingMessage"/>
    /// if required.
    /// </summary>
    public class InVenueFeedPingBehaviour : IInVenueFeedClientBehaviour
    {
        /// <summary>
        /// How often the idle check runs; it also sets how late a ping can be past the limit.
        /// </summary>
        private readonly TimeSpan _lastMessageSentPollInterval;
        /// <summary>
        /// Idle time after which a ping is sent; the default is 10 seconds.
        /// </summary>
        private readonly TimeSpan _maximumTimeBetweenMessages;
        private IntervalAction _pingIntervalAction;
        private IInVenueFeedClient _client;

        private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(InVenueFeedPingBehaviour));

        /// <summary>
        /// Creates a new instance of the <see cref="InVenueFeedPingBehaviour"/> class.
        /// </summary>
        public InVenueFeedPingBehaviour()
            : this(2.Seconds(), 10.Seconds())
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="InVenueFeedPingBehaviour"/> class.
        /// </summary>
        /// <param name="lastMessageSentPollInterval">
        /// A value specifying how often the interval should be checked if there has been communication with the
        /// client.
        /// </param>
        /// <param name="maximumTimeBetweenMessages">
        /// If no messages have been sent to the client after the maximum interval, a ping message will be sent.
        /// </param>
        public InVenueFeedPingBehaviour(TimeSpan lastMessageSentPollInterval, TimeSpan maximumTimeBetweenMessages)
        {
            _lastMessageSentPollInterval = lastMessageSentPollInterval;
            _maximumTimeBetweenMessages = maximumTimeBetweenMessages;
        }

        /// <inheritdoc />
        public void RegisterBehaviourHandlers(IInVenueFeedClient inVenueFeedClient)
        {
            // Store the client for use later on.
            _client = inVenueFeedClient;
            _client.Disconnected += Client_Disconnected;
            StartPingTask();
        }

        /// <summary>
        /// Occurs when the in-venue feed client is disconnected.
        /// </summary>
        private void Client_Disconnected(object sender, EventArgs e)
        {
            // Unsubscribing here keeps the client from holding this behaviour alive after
            // disconnect.
            _client.Disconnected -= Client_Disconnected;
            StopPingTask();
        }

        /// <summary>
        /// Starts a ping task that monitors the traffic on the in-venue feed client.
        /// </summary>
        private void StartPingTask()
        {
            // Stopping first means registering again replaces the running timer instead of leaving
            // a second one polling the same client.
            StopPingTask();

            _logger.Debug("Starting ping task....");

            // The callback reads the client on every tick, so it runs only while a client is
            // registered; disposing the action stops further checks.
            _pingIntervalAction = IntervalAction.StartNew(_lastMessageSentPollInterval, () =>
            {
                // With the default 2 second poll and 10 second limit, a ping goes out between 10
                // and 12 seconds after the last send, since the check only runs on each poll.
                if (_client.IsConnected && DateTime.UtcNow - _client.LastMessageSentDateTimeUtc >= _maximumTimeBetweenMessages)
                {
                    _client.Send(new PingMessage { Timestamp = DateTime.UtcNow });
                }
            });
        }

        /// <summary>
        /// Stops the ping task that monitors the traffic on the in-venue feed client.
        /// </summary>
        private void StopPingTask()
        {
            _logger.Debug("Stopping ping task....");

            if (_pingIntervalAction == null)
            {
                return;
            }

            // Disposal errors are logged rather than thrown so the disconnect handler always
            // finishes and the field is always cleared.
            try
            {
                _pingIntervalAction.Dispose();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Exception caught while disposing ping task.");
            }
            finally
            {
                // Clearing the field lets a later start or stop treat the task as absent.
                _pingIntervalAction = null;
            }
        }
    }
}
