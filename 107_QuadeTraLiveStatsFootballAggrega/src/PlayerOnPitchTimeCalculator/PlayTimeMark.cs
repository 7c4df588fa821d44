/*
 * A game-clock time paired with a whole match minute, used both as a moment in play and as an
 * accumulated duration.
 */
using System;

namespace QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator
{
    public class PlayTimeMark
    {
        public static PlayTimeMark Zero { get; } = new PlayTimeMark(TimeSpan.Zero, 0);

        public TimeSpan GameClock { get; }
        public int Minute { get; }

        public PlayTimeMark(TimeSpan gameClock, int minute)
        {
            GameClock = gameClock;
            Minute = minute;
        }

        /// <summary>
        /// Adds clocks and minutes separately; the minute is never derived from the summed clock.
        /// </summary>
        public PlayTimeMark Add(PlayTimeMark playTimeMark)
        {
            return new PlayTimeMark(
                GameClock.Add(playTimeMark.GameClock),
                Minute + playTimeMark.Minute);
        }
    }
}
