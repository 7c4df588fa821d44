/*
 * Converts the game-time data on incoming events into the Clocks GameTime value. The event's phase
 * is translated and resolved to a period through the given Rules, the clock time is copied, and
 * one of the event's UTC timestamps becomes ActualTimeUtc.
 */
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Domain.Translators;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Extensions
{
    internal static class GameTimeExtensions
    {
        public static GameTime GetTime(this GameActionRegistrationEvent @event, Rules rules) =>
            new GameTime(rules.GetPeriod(@event.GameTime.Phase.Translate()), @event.GameTime.Time,
                @event.ActualTimeUtc);

        /// <summary>
        /// Inserted actions use InsertTimeUtc as their real-world time.
        /// </summary>
        public static GameTime GetTime(this GameActionInsertedEvent @event, Rules rules) =>
            new GameTime(rules.GetPeriod(@event.GameTime.Phase.Translate()), @event.GameTime.Time,
                @event.InsertTimeUtc);

        public static GameTime GetTime(this PhaseActionEvent @event, Rules rules) =>
            new GameTime(rules.GetPeriod(@event.GameTime.Phase.Translate()), @event.GameTime.Time,
                @event.ActualTimeUtc);
    }
}
