/*
 * A kick-off after a score, held for one team and linked back to the action that caused it. The
 * constructor sets the team through SetTeam.
 */
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.KickOffs;

internal class KickOffAfterScoring : GameAction, IEffect
{
    private Team kickingOffTeam;
    public override Team Team => kickingOffTeam;

    public KickOffAfterScoring(int id, GameTime gameTime, Team team) : base(id, gameTime)
    {
        SetTeam(team);
    }

    public void SetTeam(Team team)
    {
        kickingOffTeam = team;
    }

    public ICause? CausedAction { get; set; }

    public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
    {
        // Uses the base helper with the kick-off-after-scoring deletion event type.
        return CreateDeleteEvent<Events.KickOffs.KickOffAfterScoringDeletedEvent>(fixtureId, deletedTimeUtc);
    }
}
