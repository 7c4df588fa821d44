/*
 * Declares match queries keyed by fixture id: the match view model, optionally for post-game
 * edits, a team, the court type, player placements, the instant messaging flag, primary action ids
 * by container, free-throw suggestions and the last free-throw container set id. It also exposes a
 * refresh of the match configuration, and carries flag counting through IFlagsCounter.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

using ActionLogging.ActionViewModels.Foul;

using DataContracts.Events;

using QuadeTra.LiveStats.Basketball.DataContracts;

public interface IMatchAggregator : IFlagsCounter
{
    MatchViewModel Get(string fixtureId, bool postGameEdits = false);

    Team GetTeam(string fixtureId, TeamIdDto teamId);

    /// <summary>
    /// The court type is nullable, so a caller has to handle a match that returns no court type.
    /// </summary>
    CourtTypeDto? GetCourtType(string fixtureId);

    PlayerPlacementViewModel GetPlayerPlacements(string fixtureId, int gameActionId);

    bool IsInstantMessagingEnabled(string fixtureId);

    /// <summary>
    /// This takes an array of container ids and returns an array of ints, whereas
    /// GetLastPrimaryAction answers for a single container only.
    /// </summary>
    int[] GetPrimaryGameActionIdsByContainers(string fixtureId, int[] containerIds);

    int GetLastPrimaryAction(string fixtureId, int containerId);

    FreeThrowSuggestionModel GetFreeThrowSuggestions(string fixtureId, int foulId);

    FreeThrowDetailsSuggestionModel GetDetailedFreeThrowSuggestions(string fixtureId, int foulId);

    Guid? GetLastFreeThrowContainerSetId(string fixtureId);

    bool IsNoReboundSituationAvailable(string fixtureId, TeamIdDto teamId, GameActionRelativePositionDto position);

    void RefreshMatchConfiguration(string fixtureId);
}
