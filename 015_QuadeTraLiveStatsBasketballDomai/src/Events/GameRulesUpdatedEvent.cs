/*
 * Event delivering a fixture's new rule set; GameRules is stored as given, and
 * ShootingLocationSwitcher checks it for null before reading the period count.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class GameRulesUpdatedEvent : Event
    {
        public GameRulesInfo GameRules { get; }

        public GameRulesUpdatedEvent(string fixtureId, DateTime utcEventTime, GameRulesInfo gameRules) : base(fixtureId, utcEventTime)
        {
            GameRules = gameRules;
        }
    }
}
