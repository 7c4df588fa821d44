/*
 * Records one field goal attempt and applies it to the shooting team's entry and, when it can be
 * found, the shooter's entry. The three-point flag sets the shot value. Each true category flag
 * adds the attempt to the matching shot tally on both entries.
 */
namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics;


using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;

internal class FieldGoalStatistic : ShotStatistic
{
    /// <summary>
    /// Any shot that is not a three counts as two.
    /// </summary>
    public bool IsTwoPoints => IsThreePoints == false;

    public bool IsThreePoints { get; set; }

    public bool IsPointsInThePaint { get; set; }

    public bool IsDunk { get; set; }

    /// <summary>
    /// Made by a player on own basket
    /// </summary>
    public bool IsOwnBasket { get; set; }

    public FieldGoalStatistic(
        int gameActionId,
        TeamIdDto teamId,
        GameTime time,
        bool isThreePoints,
        bool isMade,
        bool pointsInThePaint,
        bool secondChance,
        bool fromTurnover,
        long? playerId = default,
        bool isDunk = false)
        : base(gameActionId, teamId, playerId, time, isMade, secondChance, fromTurnover)
    {
        IsThreePoints = isThreePoints;
        IsPointsInThePaint = pointsInThePaint;
        IsSecondChancePoints = secondChance;
        IsPointFromTurnover = fromTurnover;
        PlayerId = playerId;
        IsDunk = isDunk;
    }


    protected override int PointsAttempted
    {
        get
        {
            // This is the shot's value whether made or missed, and it is passed to every tally.
            return IsTwoPoints ? 2 : 3;
        }
    }

    protected override int Points
    {
        get
        {
            // A made three gives 3; a missed one gives 0.
            return IsMade ? PointsAttempted : 0;
        }
    }

    public override void Apply(BoxScore boxScore)
    {
        var teamEntry = boxScore.GetTeamEntry(TeamId);

        ApplyFieldGoalStats(teamEntry);
        // A shot with no player, or with a player who has no entry on the team, updates only the
        // team entry.
        if (PlayerId != null)
        {
            var player = teamEntry.GetPlayerBoxScoreEntry(PlayerId.Value);
            if (player != null)
            {
                ApplyFieldGoalStats(player);
            }
        }

        // Own-basket points go into TeamPoints on top of the Points already counted on the team
        // entry.
        if (IsOwnBasket)
        {
            teamEntry.TeamPoints += Points;
        }
    }

    private void ApplyFieldGoalStats(Entry e)
    {
        e.FieldGoals.AddAttempt(IsMade, PointsAttempted);
        if (IsMade)
        {
            e.Points += PointsAttempted;
        }

        if (IsTwoPoints)
        {
            e.TwoPointShots.AddAttempt(IsMade, PointsAttempted);
        }

        if (IsThreePoints)
        {
            e.ThreePointShots.AddAttempt(IsMade, PointsAttempted);
        }

        if (IsPointsInThePaint)
        {
            e.InThePaintShots.AddAttempt(IsMade, PointsAttempted);
        }

        if (IsFastBreak)
        {
            e.FastBreakShots.AddAttempt(IsMade, PointsAttempted);
        }

        if (IsPointFromTurnover)
        {
            e.TurnoverShots.AddAttempt(IsMade, PointsAttempted);
        }

        if (IsSecondChancePoints)
        {
            e.SecondChanceShots.AddAttempt(IsMade, PointsAttempted);
        }

        // A fast-break shot after a turnover is counted in this combined tally as well as in both
        // separate ones.
        if (IsFastBreak && IsPointFromTurnover)
        {
            e.FastBreakShotsFromTurnovers.AddAttempt(IsMade, PointsAttempted);
        }

        // Dunks are counted whether made or missed.
        if (IsDunk)
        {
            e.DunksCount++;
        }
    }
}
