/*
 * Models a block on a field goal. It keeps the blocked field goal, exposes it and returns it as
 * its parent, takes its display texts from the resources, and counts as one block when the stats
 * summaries are built.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;

public class Block : GameAction
{
    private readonly FieldGoal _fieldGoal;

    public FieldGoal FieldGoal => _fieldGoal;

    public Block(BlockModel block, FieldGoal fieldGoal) : base(block)
    {
        _fieldGoal = fieldGoal;
    }

    public override string GetDisplayString(GameTypeDto gameType = GameTypeDto.Basketball)
    {
        return Resources.Block;
    }

    public override string GetShortDisplayString()
    {
        return Resources.BlockShort;
    }

    /// <summary>
    /// Reads the player's running block total from the snapshot set during processing, such as
    /// "(2)" for a second block. It returns an empty string while there is no player snapshot.
    /// </summary>
    public override string GetGameSummaryDisplayString()
    {
        if (StatsSummaryForPlayer is null)
        {
            return string.Empty;
        }

        return $"({StatsSummaryForPlayer.BlocksCount})";
    }

    public override GameAction GetParent()
    {
        return _fieldGoal;
    }

    internal override StatsSummary ConvertToStatsSummary()
    {
        return new StatsSummary
        {
            BlocksCount = 1
        };
    }
}
