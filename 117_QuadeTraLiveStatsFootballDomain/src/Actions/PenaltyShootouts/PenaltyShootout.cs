/*
 * One kick in a penalty shootout, holding the kicking team, an optional player, the result and any
 * VAR review. The result object is created once in the constructor. The delete event is built
 * directly, with the current UTC time as its event time.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.State;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.PenaltyShootouts
{
    internal class PenaltyShootout : GameAction, IReviewable
    {
        Team team;
        public override Team Team => team;
        public int? PlayerId { get; set; }
        public PenaltyResult Result { get; }

        public VarAction Var { get; set; }

        public PenaltyShootout(int id, GameTime gameTime, Team team, int? playerId) : base(id, gameTime)
        {
            this.team = team;
            PlayerId = playerId;
            Result = new PenaltyResult();
        }

        public void SetTeam(Team theTeam)
        {
            // Guard rejects null here, so this setter cannot clear the team. The constructor does
            // not check its team argument.
            Guard.ArgumentNotNull(theTeam, nameof(theTeam));
            team = theTeam;
        }

        public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
        {
            return new PenaltyShootoutDeletedEvent(fixtureId, DateTime.UtcNow, deletedTimeUtc, Id);
        }
    }
}
