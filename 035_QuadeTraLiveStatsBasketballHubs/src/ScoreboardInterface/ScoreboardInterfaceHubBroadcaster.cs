/*
 * Relays events from the scoreboard interface controller and the score provider to SignalR
 * clients. The constructor subscribes handlers to each dependency that is not null. Each handler
 * turns an event into one client call through the base class's CallOnClients and converts event
 * data into the hub's Model types where needed. Dispose removes the same handlers under the same
 * null checks, so the handlers removed match the handlers added.
 */
using QuadeTra.LiveStats.Basketball.ScoreboardInterface;
using QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;
using QuadeTra.LiveStats.Hubs;
using Microsoft.AspNetCore.SignalR;
using Properties = QuadeTra.LiveStats.Basketball.Hubs.Properties;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface;

public class ScoreboardInterfaceHubBroadcaster : HubBroadcaster<ScoreboardInterfaceHub, IScoreboardInterfaceHubClient>,
    IDisposable
{
    /// <summary>
    /// Either dependency may be null; subscribing only when it is present keeps the constructor and
    /// Dispose free of null dereferences, so the broadcaster also runs with just one of its two
    /// event sources.
    /// </summary>
    private readonly IScoreboardInterfaceController<BasketballScoreboardModel> _scoreboardInterfaceController;
    private readonly IScoreboardInterfaceScoreProvider _scoreProvider;

    public ScoreboardInterfaceHubBroadcaster(
        IHubContext<ScoreboardInterfaceHub, IScoreboardInterfaceHubClient> context,
        IScoreboardInterfaceController<BasketballScoreboardModel> scoreboardInterfaceController,
        IScoreboardInterfaceScoreProvider scoreProvider)
        : base(context)
    {
        _scoreboardInterfaceController = scoreboardInterfaceController;
        _scoreProvider = scoreProvider;

        if (_scoreboardInterfaceController != null)
        {
            _scoreboardInterfaceController.ConnectionStatusChanged += ScoreboardInterfaceControllerOnConnectionStatusChanged;
            _scoreboardInterfaceController.Disconnecting += ScoreboardInterfaceControllerOnDisconnecting;
        }


        if (_scoreProvider != null)
        {
            _scoreProvider.ScoreUpdated += ScoreProviderOnScoreUpdated;
            _scoreProvider.ScoresMismatchTeam1Started += ScoreProviderOnScoresMismatchTeam1Started;
            _scoreProvider.ScoresMismatchTeam1Stopped += ScoreProviderOnScoresMismatchTeam1Stopped;
            _scoreProvider.ScoresMismatchTeam2Started += ScoreProviderOnScoresMismatchTeam2Started;
            _scoreProvider.ScoresMismatchTeam2Stopped += ScoreProviderOnScoresMismatchTeam2Stopped;
        }
    }

    /// <summary>
    /// The four mismatch handlers forward start and stop signals for each team without any payload;
    /// clients learn only which team it is and whether the mismatch began or ended.
    /// </summary>
    private void ScoreProviderOnScoresMismatchTeam2Stopped(object sender, EventArgs e)
    {
        CallOnClients(c => c.OnScoreboardScoresTeam2MismatchStop());
    }

    private void ScoreProviderOnScoresMismatchTeam2Started(object sender, EventArgs e)
    {
        CallOnClients(c => c.OnScoreboardScoresTeam2MismatchStart());
    }

    private void ScoreProviderOnScoresMismatchTeam1Stopped(object sender, EventArgs e)
    {
        CallOnClients(c => c.OnScoreboardScoresTeam1MismatchStop());
    }

    private void ScoreProviderOnScoresMismatchTeam1Started(object sender, EventArgs e)
    {
        CallOnClients(c => c.OnScoreboardScoresTeam1MismatchStart());
    }

    /// <summary>
    /// Copies the two scores into a new hub ScoreModel for each event; the qualified name resolves
    /// to the ScoreModel in this hub's Model namespace.
    /// </summary>
    private void ScoreProviderOnScoreUpdated(object sender, ScoreUpdatedEventArgs e)
    {
        CallOnClients(c => c.OnScoreboardInterfaceScoreUpdated(new ScoreboardInterface.Model.ScoreModel()
        {
            Team1Score = e.Team1Score,
            Team2Score = e.Team2Score
        }));
    }

    private void ScoreboardInterfaceControllerOnDisconnecting(object sender, DisconnectingEventArgs e)
    {
        // This is the fallback text for reasons not listed below. When the event carries a
        // message, it is formatted into the resource text. When Message is null or empty, the
        // plain resource is used, so no empty placeholder is shown.
        var defaultValue = !string.IsNullOrEmpty(e.Message)
            ? string.Format(Properties.Resources.ScoreboardInterface_ConnectionErrorWithZalvimexDevice_Message,
                e.Message)
            : Properties.Resources.ScoreboardInterface_ConnectionErrorWithZalvimexDevice;

        // The tuple pairs whether to notify with the text to send. User-forced and non-specific
        // disconnects map to (false, empty) and produce no client call. The clock and feed cases
        // use their own resources. Any other reason uses the fallback: an unlisted reason with
        // Message "timeout" sends the formatted text containing "timeout".
        var disconnectingTuple = e.Reason switch
        {
            DisconnectingReason.UserForced => (false, string.Empty),
            DisconnectingReason.NonSpecificError => (false, string.Empty),
            DisconnectingReason.AutomaticClockNotEnabled => (true, Properties.Resources.ScoreboardInterface_ScoreboardDisconnecting_ClockNotEnabled),
            DisconnectingReason.ScoreboardDoesNotSendExpectedValues => (true, Properties.Resources.ScoreboardInterface_ScoreboardDisconnecting_ScoreboardFeedIncorrect),
            _ => (true, defaultValue)
        };

        if (disconnectingTuple.Item1)
        {
            CallOnClients(c => c.OnScoreboardInterfaceDisconnecting(disconnectingTuple.Item2));
        }

    }

    /// <summary>
    /// Builds a fresh result model for every status change, converting the controller's status and
    /// the settings' interface type with ToHubModel; Message is not set and stays null.
    /// </summary>
    private void ScoreboardInterfaceControllerOnConnectionStatusChanged(object sender, ConnectionEventArgs e)
    {
        var model = new Model.ScoreboardInterfaceResultModel
        {
            ConnectionStatus = e.ConnectionStatus.ToHubModel(),
            ScoreboardInterfaceType = e.SettingsBase.ScoreboardInterfaceType.ToHubModel(),
        };

        CallOnClients(hubClient =>
            hubClient.OnScoreboardInterfaceConnectionStatusChanged(model)
            );
    }

    /// <summary>
    /// Mirrors the constructor's null checks and removes the same seven handlers, so the controller
    /// and the provider stop calling into a disposed instance.
    /// </summary>
    public void Dispose()
    {
        if (_scoreboardInterfaceController != null)
        {
            _scoreboardInterfaceController.ConnectionStatusChanged -= ScoreboardInterfaceControllerOnConnectionStatusChanged;
            _scoreboardInterfaceController.Disconnecting -= ScoreboardInterfaceControllerOnDisconnecting;
        }

        if (_scoreProvider != null)
        {
            _scoreProvider.ScoreUpdated -= ScoreProviderOnScoreUpdated;
            _scoreProvider.ScoresMismatchTeam1Started -= ScoreProviderOnScoresMismatchTeam1Started;
            _scoreProvider.ScoresMismatchTeam1Stopped -= ScoreProviderOnScoresMismatchTeam1Stopped;
            _scoreProvider.ScoresMismatchTeam2Started -= ScoreProviderOnScoresMismatchTeam2Started;
            _scoreProvider.ScoresMismatchTeam2Stopped -= ScoreProviderOnScoresMismatchTeam2Stopped;
        }
    }
}
