/*
 * A goal kick for one team, with a location from the base class and optional taken details. The
 * team is stored privately, and only SetTeam replaces it, with no null check.
 */
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.GoalKicks;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.GoalKicks;

internal class GoalKick : GameActionWithLocation, ITakeable
{
    public override Team Team => GoalKickTeam;
    private Team GoalKickTeam { get; set;  }

    public TakenDetails? TakenDetails { get; set; }

    public GoalKick(int id, GameTime gameTime, Team team) : base(id, gameTime)
    {
        GoalKickTeam = team;
    }

    public void SetTeam(Team team)
    {
        GoalKickTeam = team;
    }

    public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
    {
        // The event time is the current UTC time; deletedTimeUtc is carried separately.
        return new GoalKickDeletedEvent(fixtureId, DateTime.UtcNow, deletedTimeUtc, Id);
    }
}
