/*
 * A free kick for the kicking team. It holds the reason, the fouling and fouled players, how it
 * was taken, and an optional link to the action that caused it.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Shared;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.FreeKicks;

internal class FreeKick : GameActionWithLocation, ITakeable, IContainsPlayer, IEffect
{
    public override Team Team => TeamKicking;
    private Team TeamKicking { get; set; }
    public FreeKickReason? Reason { get; set; }
    public int? CommittedPlayerId { get; set; }
    public int? SufferedPlayerId { get; set; }
    public TakenDetails? TakenDetails { get; set; }
    public ICause? CausedAction { get; set; }

    public FreeKick(int id, GameTime gameTime, Team team) : base(id, gameTime)
    {
        TeamKicking = team;
    }

    public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
    {
        return new FreeKickDeletedEvent(fixtureId, DateTime.UtcNow, deletedTimeUtc, Id);
    }

    public bool ContainsPlayer(TeamId teamId, int playerId)
    {
        // The fouled player belongs to the kicking team and the fouling player to its opponent, so
        // the same id is checked against different sides. For example, if team A kicks with
        // CommittedPlayerId 7, then ContainsPlayer(A's opponent, 7) is true.
        if (Team.Id == teamId && SufferedPlayerId == playerId)
            return true;

        if (Team.Id.Opponent() == teamId && CommittedPlayerId == playerId)
            return true;

        return false;
    }

    public void SetTeam(Team team)
    {
        TeamKicking = team;
    }

    /// <summary>
    /// True once a cause has been linked.
    /// </summary>
    public bool IsEffected => CausedAction != null;
}
