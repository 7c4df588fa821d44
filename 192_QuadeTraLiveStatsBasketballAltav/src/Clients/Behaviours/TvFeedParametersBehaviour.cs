/*
 * Makes a newly connected TV feed client send a parameters message within a time limit, and turns
 * the first such message into the client's subscription settings. Registering hooks the message
 * handler and starts a timer. If the timer fires before any message has arrived, the client is
 * disconnected. The first message stops the timer and sets the subscribed message types, the last
 * action sequence id and the pending play-by-play flag on the client. The timer callback and the
 * handler share one lock and the received flag, so only one of them can act first.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients.Behaviours
{
    using System;
    using System.Linq;
    using QuadeTra.Logging;
    using LiveStats.Core;
    using LiveStats.Utils.Extensions;
    using LiveStats.Utils.Scheduling;
    using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;

    public class TvFeedParametersBehaviour : ITvFeedClientBehaviour
    {
        /// <summary>
        /// Holds the same list as DefaultParametersString, parsed once, and is used when a
        /// message's list parses to no entries.
        /// </summary>
        public static readonly ReadOnlySet<MessageType> DefaultParameters = ParseMessageTypes("se, ac, mi, te, box, pbp");
        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(TvFeedParametersBehaviour));
        public const string DefaultParametersString = "se, ac, mi, te, box, pbp";
        public static readonly TimeSpan MaximumTimespanForParametersDefault = 5.Seconds();

        private readonly TimeSpan maximumTimespanForParameters;
        private readonly object parametersTimeoutSync = new object();
        private ITvFeedClient client;
        private bool parametersRecieved;
        private IntervalAction parametersTimeoutTimer;

        public TvFeedParametersBehaviour()
        {
            maximumTimespanForParameters = MaximumTimespanForParametersDefault;
        }

        public TvFeedParametersBehaviour(TimeSpan maximumTimespanForParameters)
        {
            this.maximumTimespanForParameters = maximumTimespanForParameters;
        }

        public void RegisterBehaviourHandlers(ITvFeedClient c)
        {
            client = c;
            c.RegisterMessageHandler<ParametersMessage>(ParametersMessageHandler);
            // The timer is created only after the handler is registered, so the deadline counts
            // from registration.
            parametersTimeoutTimer = new IntervalAction(maximumTimespanForParameters, ParametersTimeout);
            parametersTimeoutTimer.Start();
        }

        private void ParametersTimeout()
        {
            // This is the same lock the handler takes, so a message that arrives while the timer
            // fires either sets the flag first or waits for this check to finish.
            lock (parametersTimeoutSync)
            {
                if (!parametersRecieved)
                {
                    Logger.Warn("Disconnecting client due to not sending connection/parameters message in time:{0}", client);
                    client.Disconnect();
                }

                // Cancelling after the first run turns the interval timer into a one-shot
                // deadline.
                parametersTimeoutTimer?.Cancel();
            }
        }

        private void ParametersMessageHandler(ITvFeedClient c, ParametersMessage message)
        {
            lock (parametersTimeoutSync)
            {
                // Later parameters messages are ignored, so the subscription can only be set once
                // per client.
                if (parametersRecieved)
                {
                    return;
                }

                parametersRecieved = true;

                if (parametersTimeoutTimer != null)
                {
                    parametersTimeoutTimer.Dispose();
                    parametersTimeoutTimer = null;
                }

                var parametersString = message.Types;

                // A null or blank type list falls back to the default subscription.
                if (string.IsNullOrWhiteSpace(parametersString))
                {
                    parametersString = DefaultParametersString;
                }

                var parsedParameters = ParseMessageTypes(parametersString);

                // A list of only commas, such as ",,", splits to no entries and also falls back to
                // the defaults.
                if (parsedParameters.Count == 0)
                {
                    parsedParameters = DefaultParameters;
                }

                var fromMessageId = message.FromMessageId;

                // The id is stored one lower. For example, FromMessageId 42 becomes
                // LastActionSequenceId 41, and null stays null.
                if (fromMessageId.HasValue)
                {
                    fromMessageId = fromMessageId - 1;
                }

                // This applies only when PlayByPlayOnConnect is exactly 1 and pbp was requested.
                // In that case pbp is removed from the subscription and the pending flag is set
                // instead.
                var playByPlayOnConnectPending = message.PlayByPlayOnConnect == 1 && parsedParameters.Contains(MessageType.pbp);

                if (playByPlayOnConnectPending)
                {
                    parsedParameters = parsedParameters.Except(new[] { MessageType.pbp });
                }

                c.PlayByPlayOnConnectPending = playByPlayOnConnectPending;
                c.LastActionSequenceId = fromMessageId;
                c.SubscribedMessageTypes = parsedParameters;
            }
        }

        /// <summary>
        /// Splits on commas, trims each entry and parses it as a MessageType ignoring case, so "SE,
        /// Box" gives se and box. An unknown name or an empty entry such as " " makes Enum.Parse
        /// throw.
        /// </summary>
        public static ReadOnlySet<MessageType> ParseMessageTypes(string parametersString)
        {
            return new ReadOnlySet<MessageType>(
                parametersString
                    .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => (MessageType)Enum.Parse(typeof(MessageType), s.Trim(), true)));
        }
    }
}
