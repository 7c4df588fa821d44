/*
 * Requires each client to send a ParametersMessage within a time limit, five seconds by default,
 * and turns the first such message into the client's subscription settings; a client that sends
 * none in time is disconnected. RegisterBehaviourHandlers hooks the handler and starts the timer.
 * A shared lock makes the timeout check and the handler exclusive, so whichever runs first decides
 * the outcome.
 */
using System;
using System.Linq;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Clients.Behaviours
{
    public class TvFeedParametersBehaviour : ITvFeedClientBehaviour
    {
        static readonly ILogger Logger = LoggerManager.GetLogger(typeof(TvFeedParametersBehaviour));

        /// <summary>
        /// Used when a message lists no types, and, in parsed form, when parsing yields an empty
        /// set.
        /// </summary>
        public const string DefaultParametersString = "se, ac, mi, te, box, pbp";
        public static readonly TimeSpan MaximumTimespanForParametersDefault = 5.Seconds();

        public static readonly ReadOnlySet<MessageType> DefaultParameters =
            ParseMessageTypes(DefaultParametersString);

        readonly TimeSpan maximumTimespanForParameters;

        ITvFeedClient client;
        bool parametersRecieved;
        readonly object parametersTimeoutSync = new object();
        IntervalAction parametersTimeoutTimer;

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

            parametersTimeoutTimer = new IntervalAction(maximumTimespanForParameters, ParametersTimeout);

            // In case the client fails to send its parameters in time, disconnect it.
            parametersTimeoutTimer.Start();
        }

        void ParametersTimeout()
        {
            lock (parametersTimeoutSync)
            {
                if (!parametersRecieved)
                {
                    Logger.Warn(
                        $"Disconnecting client due to not sending connection/parameters message in time:{client}");
                    client.Disconnect();
                }

                // Cancelled after the first tick, so the check runs at most once; the null check
                // covers a handler that already disposed and cleared the timer.
                parametersTimeoutTimer?.Cancel();
            }
        }

        void ParametersMessageHandler(ITvFeedClient c, ParametersMessage message)
        {
            lock (parametersTimeoutSync)
            {
                // Only the first ParametersMessage counts; later ones are ignored.
                if (parametersRecieved)
                    return;
                parametersRecieved = true;
                if (parametersTimeoutTimer != null)
                {
                    parametersTimeoutTimer.Dispose();
                    parametersTimeoutTimer = null;
                }

                var messageTypes = message.Types;

                if (string.IsNullOrWhiteSpace(messageTypes))
                    messageTypes = DefaultParametersString;

                var parsedMessageTypes = ParseMessageTypes(messageTypes);

                if (parsedMessageTypes.Count == 0)
                    parsedMessageTypes = DefaultParameters;

                // The message gives the first id wanted, and the client stores the one before it,
                // e.g. FromMessageId 120 stores 119.
                int? lastActionSequenceIdToFetch = message.FromMessageId - 1;

                // Play-by-play on connect applies only when pbp was requested; pbp is then removed
                // from the live subscription and PlayByPlayOnConnectPending is set instead.
                var playByPlayOnConnect = (message.PlayByPlayOnConnect == 1) &&
                                          parsedMessageTypes.Contains(MessageType.pbp);
                if (playByPlayOnConnect)
                    parsedMessageTypes = parsedMessageTypes.Except(new[] { MessageType.pbp });

                // Both flags are set before SubscribedMessageTypes because that setter raises
                // SubscribedMessageTypesChanged, and this order lets its handlers see the new
                // flags.
                c.PlayByPlayOnConnectPending = playByPlayOnConnect;
                c.LastActionSequenceId = lastActionSequenceIdToFetch;
                c.SubscribedMessageTypes = parsedMessageTypes;
            }
        }

        /// <summary>
        /// Splits on commas, drops empty entries, trims and matches names case-insensitively, so
        /// "PBP , box" gives pbp and box; an unknown name makes Enum.Parse throw.
        /// </summary>
        public static ReadOnlySet<MessageType> ParseMessageTypes(string parametersString)
        {
            return new ReadOnlySet<MessageType>(parametersString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => (MessageType)Enum.Parse(typeof(MessageType), s.Trim(), true)));
        }
    }
}
