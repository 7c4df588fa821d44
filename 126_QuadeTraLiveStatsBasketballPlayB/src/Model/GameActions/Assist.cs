/*
 * Models an assist on a shot. It keeps the shot it belongs to and returns it as its parent, takes
 * its display texts from the resources, and counts as one assist when the stats summaries are
 * built.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;

public class Assist : GameAction
{
    private readonly Shot _shot;

    public Assist(AssistModel assistModel, Shot shot) : base(assistModel)
    {
        _shot = shot;
    }

    public override string GetDisplayString(GameTypeDto gameType = GameTypeDto.Basketball)
    {
        return Resources.Assist;
    }

    public override string GetShortDisplayString()
    {
        return Resources.AssistShort;
    }

    /// <summary>
    /// Shows the player's running assist total from the snapshot that
    /// StatsSummaryAggregateCalculator.Process stored on this action, such as "(4)" after the
    /// player's fourth assist. Until that snapshot exists, or if the action has no player, the text
    /// is empty.
    /// </summary>
    public override string GetGameSummaryDisplayString()
    {
        if (StatsSummaryForPlayer is null)
        {
            return string.Empty;
        }

        return $"({StatsSummaryForPlayer.AssistsCount})";
    }

    public override GameAction GetParent()
    {
        return _shot;
    }

    internal override StatsSummary ConvertToStatsSummary()
    {
        return new StatsSummary
        {
            AssistsCount = 1
        };
    }
}
