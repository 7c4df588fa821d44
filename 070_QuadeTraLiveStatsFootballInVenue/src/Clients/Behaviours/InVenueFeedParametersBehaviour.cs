/*
 * Waits for a client's first parameters message and disconnects the client if none arrives within
 * a time limit. Registration attaches only to football clients: it registers the message handler
 * and then starts the timer. The timer callback and the handler share the parametersReceived flag
 * under one lock, so whichever runs first decides the outcome. The first parameters message stops
 * the timer and writes the subscription, resume point and event-only flags onto the client. Later
 * parameters messages are ignored.
 */
using System;
using System.Linq;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.InVenueFeed.Clients.Behaviours;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;

namespace QuadeTra.LiveStats.Football.InVenueFeed.Clients.Behaviours
{
  /// <summary>
  /// Responsible for handling the initial parameters message, and disconnecting the user if they don't send the message on time.
  /// </summary>
  public class InVenueFeedParametersBehaviour : IInVenueFeedClientBehaviour
  {
    /// <summary>
    /// The default message types subscribed for when a user does not request any.
    /// </summary>
    public static readonly ReadOnlySet<MessageType> DefaultParameters = new ReadOnlySet<MessageType>(new[] {
      MessageType.Setup,
      MessageType.MatchInformation,
      MessageType.Teams,
      MessageType.Action,
      MessageType.BoxScore,
      MessageType.PlayByPlay
    });
    private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(InVenueFeedParametersBehaviour));
    private IFootballInVenueFeedClient client;
    private readonly TimeSpan maximumTimespanForParameters;
    /// <summary>
    /// Used by the parameterless constructor, which is the one the factory calls.
    /// </summary>
    public static readonly TimeSpan MaximumTimespanForParametersDefault = 5.Seconds();
    /// <summary>
    /// Written only by the handler and read by the timeout, both under parametersTimeoutSync.
    /// </summary>
    private bool parametersReceived = false;
    private IntervalAction parametersTimeoutTimer;
    private readonly object parametersTimeoutSync = new object();

    public InVenueFeedParametersBehaviour()
    {
      maximumTimespanForParameters = MaximumTimespanForParametersDefault;
    }

    public InVenueFeedParametersBehaviour(TimeSpan maximumTimespanForParameters)
    {
      this.maximumTimespanForParameters = maximumTimespanForParameters;
    }

    public void RegisterBehaviourHandlers(IInVenueFeedClient newClient)
    {
      // Other client types get neither the handler nor the timer, so this behaviour never
      // disconnects them.
      if (!(newClient is IFootballInVenueFeedClient footballClient))
      {
        Logger.Debug("Possible error: unrecognized type of feed client. Parameters behaviour cannot be attached.");
        return;
      }

      client = footballClient;
      client.RegisterMessageHandler<ParametersMessage>(ParametersMessageHandler);
      parametersTimeoutTimer = new IntervalAction(maximumTimespanForParameters, ParametersTimeout);
      parametersTimeoutTimer.Start();
    }

    private void ParametersTimeout()
    {
      lock (parametersTimeoutSync)
      {
        // If the message came first, the timeout only cancels the timer.
        if (!parametersReceived)
        {
          Logger.Warn($"Disconnecting client due to not sending connection/parameters message in time:{client}");
          client.Disconnect();
        }

        // we don't need this timer anymore
        parametersTimeoutTimer?.Cancel();
      }
    }
    
    private void ParametersMessageHandler(IInVenueFeedClient c, ParametersMessage message)
    {
      lock (parametersTimeoutSync)
      {
        // Only the first parameters message counts, so a repeated one cannot change an existing
        // subscription.
        if (parametersReceived)
        {
          return;
        }

        parametersReceived = true;
        // Setting the field to null makes the timeout's null-conditional Cancel a no-op if the
        // callback still runs.
        parametersTimeoutTimer?.Dispose();
        parametersTimeoutTimer = null;

        ReadOnlySet<MessageType> requestedMessageTypes;
        // Requesting Events overrides every other type: the subscription becomes empty and
        // DomainEventsOnly is set.
        var eventsOnly = message.Types.Contains(MessageType.Events);
        if (eventsOnly)
        {
          requestedMessageTypes = new ReadOnlySet<MessageType>();
        }
        else
        {
          requestedMessageTypes = new ReadOnlySet<MessageType>(message.Types);
          // An empty request falls back to DefaultParameters.
          if (requestedMessageTypes.Count == 0)
          {
            requestedMessageTypes = DefaultParameters;
          }
        }

        var resumeFromMessageId = message.FromMessageId;
        // For example, FromMessageId 10 is stored as LastSequenceId 9, while zero and negative
        // values pass through unchanged.
        if (resumeFromMessageId > 0)
        {
          resumeFromMessageId = resumeFromMessageId - 1;
        }

        // Play-by-play is dropped from the subscription only when it was requested together with
        // PlayByPlayOnConnect, and the pending flag records that.
        var playByPlayOnConnectPending = message.PlayByPlayOnConnect && requestedMessageTypes.Contains(MessageType.PlayByPlay);
        if (playByPlayOnConnectPending)
        {
          requestedMessageTypes = requestedMessageTypes.Remove(MessageType.PlayByPlay);
        }

        // The subscription is assigned last because InVenueFeedClient's setter raises
        // SubscribedMessageTypesChanged, so listeners see the other fields already updated.
        client.PlayByPlayOnConnectPending = playByPlayOnConnectPending;
        client.LastSequenceId = resumeFromMessageId;
        client.DomainEventsOnly = eventsOnly;
        client.SubscribedMessageTypes = requestedMessageTypes;
      }
    }
  }
}
