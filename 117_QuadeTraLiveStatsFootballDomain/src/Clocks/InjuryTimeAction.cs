/*
 * Records injury time as a game action at a given game time. It belongs to no team, so Team is
 * null. Deleting it produces a GameActionDeletedEvent through the base class helper.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Clocks
{
    internal class InjuryTimeAction : GameAction
    {
        public InjuryTimeAction(int id, GameTime gameTime, TimeSpan injuryTime) : base(id, gameTime)
        {
            InjuryTime = injuryTime;
        }

        public TimeSpan InjuryTime { get; set; }

        public override Team Team => null;

        public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
            => CreateDeleteEvent<GameActionDeletedEvent>(fixtureId, deletedTimeUtc);
    }
}
