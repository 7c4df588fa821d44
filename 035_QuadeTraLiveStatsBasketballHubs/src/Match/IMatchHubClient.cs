using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.GameMessages;
using QuadeTra.LiveStats.Hubs.Game.Models;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

/// <summary>
/// Declares the match client callbacks. Each returns a Task and takes a string correlation id
/// first, then the changed data: containers, clock, both scoreboards, players or members of one
/// team, schedule, spectators, state, message, power supply, shot markers, and-one situation, score
/// status, reorder info, configuration, comments, bonus notice, shooting directions, foul edit or
/// team side.
/// </summary>
public interface IMatchHubClient
{
    /// <summary>
    /// The correlation id here is a string, whereas IMatchClientNotifier receives it as a Guid.
    /// </summary>
    Task OnGameActionContainerAdded(string correlationId, ActionContainerViewModel actionContainer);

    Task OnGameActionContainerUpdated(string correlationId, ActionContainerViewModel actionContainer);

    /// <summary>
    /// This is the batch form of the update callback and takes an array of containers rather than a
    /// single one.
    /// </summary>
    Task OnGameActionContainersUpdated(string correlationId, ActionContainerViewModel[] actionContainers);

    /// <summary>
    /// Unlike an added container, an inserted one comes with a RelativePosition that tells where it
    /// goes among the existing containers.
    /// </summary>
    Task OnGameActionContainerInserted(string correlationId, ActionContainerViewModel actionContainer, RelativePosition position);

    /// <summary>
    /// A removal carries only the container's int id, not the container itself.
    /// </summary>
    Task OnGameActionContainerRemoved(string correlationId, int actionContainerId);

    Task OnGameClockUpdated(string correlationId, GameTimeViewModel clock);

    /// <summary>
    /// Both teams' scoreboards are sent together in one call, so a client receives them as a pair.
    /// </summary>
    Task OnScoreboardsUpdated(string correlationId, TeamScoreboardViewModel team1Scoreboard, TeamScoreboardViewModel team2Scoreboard);

    /// <summary>
    /// Each call covers one team, identified by TeamIdDto, and carries that team's full player
    /// array.
    /// </summary>
    Task OnPlayersInformationUpdated(string correlationId, TeamIdDto team, PlayerViewModel[] players);

    Task OnTeamMembersInformationUpdated(string correlationId, TeamIdDto team, TeamMemberViewModel[] members);

    Task OnMatchScheduledDateChanged(string correlationId, DateTime scheduledDate);

    Task OnMatchSpectatorsCountChanged(string correlationId, int spectatorsCount);

    Task OnMatchStateChanged(string correlationId, GameState state);

    Task OnMatchMessageChanged(string correlationId, GameMessageViewModel message);

    /// <summary>
    /// OnPowerSupplyChanged has no matching event on IMatchEventsHandler.
    /// </summary>
    Task OnPowerSupplyChanged(string correlationId, PowerSupplyStatusViewModel powerSupply);

    Task OnShotMarkersUpdated(string correlationId, ShotMarkerViewModel[] markers);

    Task OnAndOneSituationChanged(string correlationId, AndOneSituationModel model);

    Task OnScoreStatusChanged(string correlationId, ScoreStatusDto status);

    Task OnContainersReorderRequest(string correlationId, ContainerReorderInfoModel model);

    Task OnMatchConfigurationUpdated(string correlationId, MatchConfigurationModel config);

    Task OnCommentsUpdated(string correlationId, string[] comments);

    Task OnLastFoulBeforeBonusReached(string correlationId, TeamIdDto team);

    Task OnPeriodShootingDirectionsUpdated(string correlationId, PeriodShootingDirections[] directions);

    /// <summary>
    /// A foul edit carries the foul id, its container id and a FreeThrowSuggestionModel, which is
    /// the same type that IMatchAggregator.GetFreeThrowSuggestions returns for a foul id.
    /// </summary>
    Task OnFoulEdited(string correlationId, int foulId, int containerId, FreeThrowSuggestionModel freeThrowSuggestionModel);

    /// <summary>
    /// This takes the same TeamSideViewModel that IMatchClientNotifier.NotifyTeamSideUpdated
    /// receives.
    /// </summary>
    Task OnTeamSideUpdated(string correlationId, TeamSideViewModel teamSideViewModel);
}
