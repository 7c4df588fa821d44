/*
 * A corner is awarded to one team and carries a location from the base class, a confirm flag and
 * optional details of how it was taken. CornerForTeam can be reassigned directly.
 */
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Corners;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.Corners;

internal class CornerAction : GameActionWithLocation, IConfirmable, ITakeable
{
    public override Team Team => CornerForTeam;
    public Team CornerForTeam { get; set; }
    public TakenDetails? TakenDetails { get; set; }

    public CornerAction(int id, GameTime gameTime, Team team) : base(id, gameTime)
    {
        CornerForTeam = team;
    }

    public bool IsConfirmed { get; set; }

    public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
    {
        // The event time is stamped with the current UTC clock, separately from the deletedTimeUtc
        // passed in.
        return new CornerDeletedEvent(fixtureId, DateTime.UtcNow, deletedTimeUtc,Id);
    }

}
