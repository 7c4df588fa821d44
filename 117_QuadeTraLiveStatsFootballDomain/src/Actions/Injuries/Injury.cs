/*
 * An injury to a player of one team. It records whether the injury happened off the pitch and
 * links to the action it caused.
 */
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.Injuries;

internal class Injury : GameAction, IContainsPlayer, ICause
{
    private Team team;

    public Injury(int id, GameTime gameTime, Team team) : base(id, gameTime)
    {
        this.team = team;
    }

    public override Team Team => team;

    public bool IsOffPitch { get; set; }
    public int? PlayerId { get; set; }

    public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
    {
        return CreateDeleteEvent<Events.Injury.InjuryDeletedEvent>(fixtureId, deletedTimeUtc);
    }

    public bool ContainsPlayer(TeamId teamId, int playerId)
    {
        // A null PlayerId never matches.
        return Team.Id == teamId && PlayerId == playerId;
    }

    public void SetTeam(Team theTeam)
    {
        team = theTeam;
    }

    /// <summary>
    /// Both flags read the same link, so setting EffectedAction makes the injury count as recovered
    /// and as a cause at once.
    /// </summary>
    public bool IsRecovered => EffectedAction != null;

    public bool IsCaused => EffectedAction != null;

    /// <returns>The effected game action</returns>
    public IEffect? EffectedAction { get; set; }
}
