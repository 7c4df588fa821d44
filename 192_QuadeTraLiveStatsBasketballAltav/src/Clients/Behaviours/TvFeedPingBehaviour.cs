/*
 * Keeps an idle client alive by sending pings when it has not sent anything for a while.
 * Registering subscribes to the client's Disconnected event and starts a repeating poll every
 * lastMessageSentPollInterval, which is 2 seconds by default. Each poll sends a PingMessage
 * stamped with the current UTC time, but only if the client is connected and has sent nothing for
 * maximumTimeBetweenMessages, which is 10 seconds by default. Disconnection unsubscribes from the
 * event and disposes the poll.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients.Behaviours
{
    using System;
    using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
    using Extensions;
    using QuadeTra.Logging;
    using LiveStats.Utils.Extensions;
    using LiveStats.Utils.Scheduling;
    
    public class TvFeedPingBehaviour : ITvFeedClientBehaviour
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(TvFeedPingBehaviour));
        private readonly TimeSpan lastMessageSentPollInterval;
        private readonly TimeSpan maximumTimeBetweenMessages;
        private IntervalAction pingIntervalAction;
        private ITvFeedClient client;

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
            client.Disconnected += Client_Disconnected;
            StartPingTask();
        }

        private void Client_Disconnected(object sender, EventArgs e)
        {
            // Unsubscribing stops a second disconnect from running the cleanup again.
            client.Disconnected -= Client_Disconnected;
            StopPingTask();
        }

        private void StartPingTask()
        {
            // Stopping first keeps a second registration from leaving two polls running.
            StopPingTask();
            Logger.Debug("Starting ping task....");
            pingIntervalAction = IntervalAction.StartNew(lastMessageSentPollInterval,
                () =>
                {
                    // With the defaults, if the last send was at t=0, the poll at t=8 does nothing
                    // and the poll at t=10 sends a ping. Since the ping is itself a send, the next
                    // ping comes about 10 seconds later.
                    if (client.IsConnected && DateTime.UtcNow - client.LastMessageSentDateTimeUtc >= maximumTimeBetweenMessages)
                    {
                        client.Send(new PingMessage { Timestamp = DateTime.UtcNow.ToDataContractFormat() });
                    }
                });
        }

        private void StopPingTask()
        {
            Logger.Debug("Stopping ping task....");

            if (pingIntervalAction == null)
            {
                return;
            }

            // Errors while disposing are logged rather than thrown, and the reference is cleared
            // either way.
            try
            {
                pingIntervalAction.Dispose();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Exception caught while disposing ping task.");
            }
            finally
            {
                pingIntervalAction = null;
            }
        }
    }
}
