/*
 * Requires a basketball feed client to send a parameters message within a time limit, five seconds
 * by default, and applies the first such message to the client. Registering starts a timer whose
 * callback disconnects the client if no parameters have arrived. The callback and the handler take
 * the same lock, so whichever runs first decides the outcome, and later parameters messages are
 * ignored. The handler turns the message into the client's subscribed types, starting sequence id
 * and play-by-play-on-connect flag.
 */
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Clients.Behaviours;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;
using QuadeTra.Logging;
using System;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Clients.Behaviours
{
    public class InVenueFeedParametersBehaviour : IInVenueFeedClientBehaviour, IDisposable
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger(typeof (InVenueFeedParametersBehaviour));
        private static readonly TimeSpan _maximumTimespanForParametersDefault = 5.Seconds();
        public const string DefaultParametersString = "se, ac, mi, te, box, pbp";
        /// <summary>
        /// Parsed once at type load from the six names in DefaultParametersString.
        /// </summary>
        public static readonly ReadOnlySet<MessageType> DefaultParameters = ParseMessageTypes(DefaultParametersString);
        
        private readonly TimeSpan _maximumTimespanForParameters;
        private readonly object _parametersTimeoutSync = new object();
        
        private IBasketballInVenueFeedClient _client;
        private bool _parametersReceived;
        private IntervalAction _parametersTimeoutTimer;

        public InVenueFeedParametersBehaviour()
        {
            _maximumTimespanForParameters = _maximumTimespanForParametersDefault;
        }

        public InVenueFeedParametersBehaviour(TimeSpan maximumTimespanForParameters)
        {
            _maximumTimespanForParameters = maximumTimespanForParameters;
        }

        public void RegisterBehaviourHandlers(IInVenueFeedClient newClient)
        {
            if (newClient is IBasketballInVenueFeedClient basketballClient)
            {
                _client = basketballClient;
                _client.RegisterMessageHandler<ParametersMessage>(ParametersMessageHandler);
                // The timer is created per client and only for basketball clients; other client
                // kinds get no timeout.
                _parametersTimeoutTimer = new IntervalAction(_maximumTimespanForParameters, ParametersTimeout);
                _parametersTimeoutTimer.Start();
            }
        }

        private void ParametersTimeout()
        {
            lock (_parametersTimeoutSync)
            {
                if (!_parametersReceived)
                {
                    _logger.Warn($"Disconnecting client due to not sending connection/parameters message in time:{_client}");
                    _client.Disconnect();
                }
                // The timer is cancelled after its first callback, whether or not the client was
                // disconnected.
                _parametersTimeoutTimer?.Cancel();
            }
        }

        private void ParametersMessageHandler(IInVenueFeedClient c, ParametersMessage message)
        {
            lock (_parametersTimeoutSync)
            {
                if (_parametersReceived)
                {
                    return;
                }

                _parametersReceived = true;
                if (_parametersTimeoutTimer != null)
                {
                    _parametersTimeoutTimer.Dispose();
                    _parametersTimeoutTimer = null;
                }
                // Blank Types fall back to the default string, and a list that parses to nothing,
                // such as ",,", falls back to DefaultParameters.
                ReadOnlySet<MessageType> subscribedMessageTypes = ParseMessageTypes(string.IsNullOrWhiteSpace(message.Types) ? DefaultParametersString : message.Types);
                if (subscribedMessageTypes.Count == 0)
                {
                    subscribedMessageTypes = DefaultParameters;
                }

                var lastActionSequenceId = message.FromMessageId;
                if (lastActionSequenceId != null)
                {
                    // Stored one lower, so 10 becomes 9; a missing FromMessageId stays null.
                    lastActionSequenceId = lastActionSequenceId - 1;
                }

                // True only when PlayByPlayOnConnect is exactly 1 and pbp is among the subscribed
                // types.
                var playByPlayOnConnect = message.PlayByPlayOnConnect == 1 && subscribedMessageTypes.Contains(MessageType.pbp);
                if (playByPlayOnConnect)
                {
                    // Clients will request the PlayByPlay if connecting with "pbo=1"
                    // The client will then be put in PlayByPlayOnConnectPending=true status reject any ActionMessage until the PlayByPlay is sent.
                    // This way the PlayByPlay and the ActionMessage will be sent to the client in the correct order.
                    subscribedMessageTypes = subscribedMessageTypes.Except(new[] { MessageType.pbp });
                }
                _client.PlayByPlayOnConnectPending = playByPlayOnConnect;
                _client.LastActionSequenceId = lastActionSequenceId;
                _client.SubscribedMessageTypes = subscribedMessageTypes;
            }
        }
        
        private static ReadOnlySet<MessageType> ParseMessageTypes(string parametersString)
        {
            // Splits on commas, drops empty pieces, trims, and parses each name ignoring case.
            // Enum.Parse throws for an unknown name or for a blank piece such as the middle of
            // "se, ,ac".
            return new ReadOnlySet<MessageType>(parametersString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => (MessageType)Enum.Parse(typeof(MessageType), s.Trim(), true)));
        }

        public void Dispose()
        {
            // Disposing the behaviour also disposes the client it registered with.
            _client?.Dispose();
            _parametersTimeoutTimer?.Dispose();
        }
    }
}
