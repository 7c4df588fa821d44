/*
 * Keeps an idle connection alive. Every poll interval, two seconds by default, it checks
 * LastMessageSentDateTimeUtc and sends a PingMessage once nothing has been sent for the maximum
 * gap, ten seconds by default. The timer starts when the behaviour is registered and is disposed
 * when the client raises Disconnected.
 */
using System;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using QuadeTra.LiveStats.Basketball.TvFeed.Extensions;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Clients.Behaviours
{
    public class TvFeedPingBehaviour : ITvFeedClientBehaviour
    {
        static readonly ILogger Logger = LoggerManager
            .GetLogger(typeof(TvFeedPingBehaviour));

        readonly TimeSpan lastMessageSentPollInterval;
        readonly TimeSpan maximumTimeBetweenMessages;

        IntervalAction pingIntervalAction;

        ITvFeedClient client;

        public TvFeedPingBehaviour()
            : this(2.Seconds(), 10.Seconds())
        {
        }

        public TvFeedPingBehaviour(TimeSpan lastMessageSentPollInterval, TimeSpan maximumTimeBetweenMessages)
        {
            this.lastMessageSentPollInterval = lastMessageSentPollInterval;
            this.maximumTimeBetweenMessages = maximumTimeBetweenMessages;
        }

        public void RegisterBehaviourHandlers(ITvFeedClient tvFeedClient)
        {
            client = tvFeedClient;

            // Stop ping sender if the client disconnects
            client.Disconnected += Client_Disconnected;

            // Start sending pings
            StartPingTask();
        }

        void Client_Disconnected(object sender, EventArgs e)
        {
            // Unsubscribes first, so this handler runs only once for the client.
            client.Disconnected -= Client_Disconnected;
            StopPingTask();
        }

        void StartPingTask()
        {
            // Cancel existing ping interval action
            StopPingTask();

            Logger.Debug("Starting ping task....");

            // Send restamps the time, so any real message postpones the ping; e.g. with the last
            // send at 0 s, the checks at 2, 4, 6 and 8 s do nothing and the check at 10 s pings.
            // The task from Send is not awaited.
            pingIntervalAction = IntervalAction.StartNew(lastMessageSentPollInterval, () =>
            {
                if (client.IsConnected &&
                    DateTime.UtcNow - client.LastMessageSentDateTimeUtc >= maximumTimeBetweenMessages)
                    client.Send(new PingMessage { Timestamp = DateTime.UtcNow.ToDataContractFormat() });
            });
        }

        void StopPingTask()
        {
            Logger.Debug("Stopping ping task....");

            // A disposal error is logged and the field is cleared anyway, so a later StartPingTask
            // always creates a new timer.
            if (pingIntervalAction != null)
            {
                try
                {
                    pingIntervalAction.Dispose();
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Exception caught while disposing ping task.");
                }
                finally
                {
                    pingIntervalAction = null;
                }
            }
        }
    }
}
