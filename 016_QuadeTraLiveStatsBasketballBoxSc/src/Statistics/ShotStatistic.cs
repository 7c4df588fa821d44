/*
 * Base class for scoring attempts. It holds the made and situational flags, and for a made shot it
 * applies plus-minus using the Points value that each subclass defines.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics;

internal abstract class ShotStatistic : BoxScoreStatistic, IPlusMinusAffectingStatistic
{
    protected ShotStatistic(int gameActionId, TeamIdDto teamId, long? playerId, GameTime time, bool isMade,
        bool secondChance, bool fromTurnover)
        : base(gameActionId, teamId, time)
    {
        IsMade = isMade;
        PlayerId = playerId;
        IsSecondChancePoints = secondChance;
        IsPointFromTurnover = fromTurnover;
    }
    
    public bool IsMade { get; set; }

    public bool IsSecondChancePoints { get; set; }

    public bool IsPointFromTurnover { get; set; }

    public bool IsFastBreak { get; set; }

    protected abstract int Points { get; }

    protected abstract int PointsAttempted { get; }

    /// <summary>
    /// A miss returns early. A make adds Points to the team's Plus, the opponent team's Minus, each
    /// on-court teammate's Plus other than the shooter's, and each on-court opponent's Minus. The
    /// shooter is credited separately, so they get the points once even if they are absent from
    /// playersOnCourt. Example: a made free throw with five players per side gives the shooter and
    /// four teammates +1 Plus and each of the five opponents +1 Minus.
    /// </summary>
    public void UpdatePlusMinus(Model.BoxScore boxScore, PlayersOnCourt playersOnCourt)
    {
        if (Points == 0)
        {
            return;
        }

        TeamEntry teamEntry = boxScore.GetTeamEntry(TeamId);

        TeamEntry opponentTeamEntry = boxScore.GetTeamEntry(TeamId.Opponent());

        teamEntry.Plus += Points;

        opponentTeamEntry.Minus += Points;

        // With a null PlayerId no teammate is skipped, and the shooter block at the end does not
        // run.
        foreach (long teamPlayer in playersOnCourt[TeamId])
        {
            if (PlayerId == teamPlayer)
            {
                continue;
            }

            PlayerEntry playerEntry = teamEntry.GetPlayerBoxScoreEntry(teamPlayer);
            if (playerEntry != null)
            {
                playerEntry.Plus += Points;
            }
        }

        foreach (long opponentPlayer in playersOnCourt[TeamId.Opponent()])
        {
            PlayerEntry playerEntry = opponentTeamEntry.GetPlayerBoxScoreEntry(opponentPlayer);
            if (playerEntry != null)
            {
                playerEntry.Minus += Points;
            }
        }

        if (PlayerId != null)
        {
            PlayerEntry playerEntry = teamEntry.GetPlayerBoxScoreEntry(PlayerId.Value);
            if (playerEntry != null)
            {
                playerEntry.Plus += Points;
            }
        }
    }
}
