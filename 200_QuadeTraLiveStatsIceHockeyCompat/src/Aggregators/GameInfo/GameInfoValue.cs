using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.DateProviders;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo.Models;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo
{
    /// <summary>
    /// Live game details for one fixture, rebuilt from scratch by Initialize on construction and on
    /// rebootstrapping.
    /// </summary>
    public class GameInfoValue : AggregatedValueBase
    {
        public GameInfoValue(string fixtureId)
        {
            FixtureId = fixtureId;
            Initialize();
        }

        /// <summary>
        ///  Period id => Period Info
        /// </summary>
        public Dictionary<Guid, Period> Periods { get; set; }

        /// <summary>
        ///  Officials
        /// </summary>
        public List<Models.Official> Officials { get; set; }

        /// <summary>
        /// Scheduled start date and time of the game
        /// </summary>
        public DateTime GameScheduledOn { get; set; }

        /// <summary>
        /// Scheduled start date and time of the game in local timezone
        /// </summary>
        public DateTime GameScheduledOnLocal
        {
            // Local time is UTC schedule plus the stored offset, e.g. 23:00 UTC with -05:00 gives
            // 18:00.
            get { return GameScheduledOn + TimeZoneOffsetFromUtc; }
        }

        /// <summary>
        /// Point in time when the game has ended
        /// </summary>
        public DateTime? GameEndTime { get; set; }

        /// <summary>
        /// Point in time when the game has ended in local timezone
        /// </summary>
        public DateTime? GameEndTimeLocal
        {
            // Lifted nullable addition: stays null until an end time is set.
            get
            {
                var offset = TimeZoneOffsetFromUtc;
                return GameEndTime + offset;
            }
        }

        /// <summary>
        /// Total duration of the game
        /// </summary>
        public TimeSpan GameDuration
        {
            // Recomputed on every read, so it keeps growing while the game has no end time.
            get { return GetGameDuration(); }
        }

        /// <summary>
        /// City and state in human readable format
        /// </summary>
        public string GameLocation { get; set; }

        /// <summary>
        /// Venue of the Game
        /// </summary>
        public string GameVenue { get; set; }

        /// <summary>
        /// Game attendance
        /// </summary>
        public int Attendance { get; set; }

        /// <summary>
        /// Game State
        /// </summary>
        public GameState GameState { get; set; }

        /// <summary>
        /// Game information such as if game is a non conference game, if neutral venue etc.
        /// </summary>
        public GameType GameType { get; set; }

        /// <summary>
        /// Indicates whether the game is finalized or not
        /// </summary>
        public bool IsFinalized
        {
            get { return GameState == GameState.Finalized; }
        }

        /// <summary>
        /// Current game time 
        /// </summary>
        public TimeSpan GameClock { get; set; }

        /// <summary>
        /// Current period
        /// </summary>
        public Period CurrentPeriod { get; set; }

        /// <summary>
        /// Timezone offset from UTC time
        /// </summary>
        public TimeSpan TimeZoneOffsetFromUtc { get; set; }

        public Guid[] Stars { get; set; }

        /// <summary>
        /// Clears all accumulated state so the value can be rebuilt from replayed events.
        /// </summary>
        public override void StartRebootstrapping()
        {
            base.StartRebootstrapping();
            Initialize();
        }

        public void SetGameState(GameState gameState)
        {
            GameState = gameState;
        }

        public void SetGameEndTime(DateTime gameEndTime)
        {
            GameEndTime = gameEndTime;
        }

        /// <summary>
        /// A repeated period id replaces the earlier entry and always becomes the current period,
        /// with no start or end times.
        /// </summary>
        public void SetUpPeriod(Guid periodId, int periodSequenceNumber, int periodNumber, PeriodType periodType)
        {
            var period = new Period
            {
                SequenceNumber = periodSequenceNumber,
                Number = periodNumber,
                PeriodType = periodType
            };

            CurrentPeriod = period;
            Periods[periodId] = period;
        }

        /// <summary>
        /// Unknown period ids are ignored, so a start only sticks after SetUpPeriod for that id.
        /// </summary>
        public void StartPeriod(Guid periodId, DateTime startTimeUtc)
        {
            if (Periods.ContainsKey(periodId))
                Periods[periodId].StartTimeUtc = startTimeUtc;
        }

        /// <summary>
        /// Unknown period ids are ignored, as in StartPeriod.
        /// </summary>
        public void EndPeriod(Guid periodId, DateTime endTimeUtc)
        {
            if (Periods.ContainsKey(periodId))
                Periods[periodId].EndTimeUtc = endTimeUtc;
        }

        public void UpdateGameDetails(GameDetails details)
        {
            Attendance = details.Attendance;
            GameVenue = details.IceRink;
            // Without a state only the city is shown, e.g. "Boston"; otherwise "Boston, MA".
            GameLocation = string.IsNullOrWhiteSpace(details.State)
                ? details.City
                : $"{details.City}, {details.State}";
            GameScheduledOn = details.ScheduledOn;
            // Offset must be set before the night-game check below, since that check reads local
            // time.
            TimeZoneOffsetFromUtc = details.TimeZoneOffsetFromUtc;

            // Reset first so a repeated update does not keep flags from earlier details.
            GameType = GameType.None;
            if (details.IsConferenceGame)
                GameType |= GameType.ConferenceGame;

            if (details.IsNeutralVenue)
                GameType |= GameType.NeutralVenue;

            // Night means local start from 17:00 up to 05:59, e.g. 18:30 or 01:00 count, 06:00 and
            // 16:59 do not.
            if (GameScheduledOnLocal.Hour >= 17 || GameScheduledOnLocal.Hour < 06)
                GameType |= GameType.NightGame;
        }

        public void UpdateAttendance(int attendance)
        {
            Attendance = attendance;
        }

        public void UpdateOfficials(QuadeTra.LiveStats.IceHockey.Domain.Shared.Official[] officials)
        {
            // Replaces the whole list; throws if officials is null.
            Officials = officials
                .Select(x => new Models.Official
                {
                    FirstName = x.FirstName,
                    LastName = x.LastName,
                    Role = x.Role
                }).ToList();
        }

        private void Initialize()
        {
            Periods = new Dictionary<Guid, Period>();
            Officials = new List<Models.Official>();
            GameLocation = string.Empty;
            GameVenue = string.Empty;
            GameEndTime = null;
            Attendance = 0;
            CurrentPeriod = null;
            Stars = null;
            GameState = GameState.PreGame;
            // Zero offset makes local times equal UTC until details arrive.
            TimeZoneOffsetFromUtc = default(TimeSpan);
        }

        private TimeSpan GetGameDuration()
        {
            // Before the game ends the duration runs up to the current UTC time and is measured
            // from the scheduled start, not the first period start.
            var endTime = GameEndTime ?? DateTimeProvider.UtcNow;
            return endTime - GameScheduledOn;
        }
    }
}
