/*
 * Carries the fixture's GameDetails; unlike most args here, the property stays settable after
 * construction.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class GameDetailsUpdatedEventArgs : BaseEventArgs
{
    public GameDetails GameDetails { get; set; }

    public GameDetailsUpdatedEventArgs(BaseEventArgs baseEventArgs, GameDetails gameDetails)
        : base(baseEventArgs)
    {
        GameDetails = gameDetails;
    }
}
