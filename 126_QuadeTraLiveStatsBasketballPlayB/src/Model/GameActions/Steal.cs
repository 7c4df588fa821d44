/*
 * Represents a steal as a child of the turnover it caused, which Turnover creates and passes in as
 * the parent. Each steal adds one to StealsCount. Its summary shows the player's running total.
 */
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;

public class Steal : GameAction
{
    private readonly Turnover? _turnover;

    public Steal(StealModel stealModel, Turnover? turnover)
        : base(stealModel)
    {
        _turnover = turnover;
    }

    public override string GetDisplayString(DataContracts.GameTypeDto gameType = DataContracts.GameTypeDto.Basketball)
    {
        return Resources.Steal;
    }

    public override string GetShortDisplayString()
    {
        return Resources.StealShort;
    }

    public override string GetGameSummaryDisplayString()
    {
        // There is no team fallback here, so a steal without a player summary shows an empty
        // string.
        if (StatsSummaryForPlayer == null)
        {
            return string.Empty;
        }

        return $"({StatsSummaryForPlayer.StealsCount})";
    }

    /// <summary>
    /// Returns null if the steal was built without a turnover.
    /// </summary>
    public override GameAction? GetParent()
    {
        return _turnover;
    }

    internal override StatsSummary ConvertToStatsSummary() => new StatsSummary { StealsCount = 1 };
}
