/*
 * A throw-in for one team, with its location and, once taken, the landing location and taken time
 * in TakenDetails. ThrowInTeam is publicly settable and Team simply returns it, so no separate
 * SetTeam is needed.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.ThrowIn;
using QuadeTra.LiveStats.Football.Domain.State;
using System;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.ThrowIns
{
    internal class ThrowIn : GameAction, ITakeable
    {
        public override Team Team => ThrowInTeam;

        public Team ThrowInTeam { get; set; }
        public Location ThrowInLocation { get; set; }
        public TakenDetails TakenDetails { get; set; }

        public ThrowIn(int id, GameTime gameTime, Team team) : base(id, gameTime)
        {
            ThrowInTeam = team;
        }

        public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
        {
            return new ThrowInDeletedEvent(fixtureId, DateTime.UtcNow, deletedTimeUtc, Id);
        }
    }
}
