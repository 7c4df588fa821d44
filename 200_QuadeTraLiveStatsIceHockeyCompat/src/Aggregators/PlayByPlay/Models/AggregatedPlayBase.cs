/*
 * Holds the state shared by the play-by-play entries: id, score, power-play side, period data,
 * clocks and performing team. It also defines how an entry becomes a line. Subclasses supply
 * GetPlayText and GetPlayTokens. GetPlay then either returns the tokens alone or puts a "T:mm:ss"
 * clock in front of them, joined by GameClockAndPlayTokensSeparator, depending on
 * IncludeGameClock.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;
using System;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models
{
    public abstract class AggregatedPlayBase
    {
        /// <summary>
        /// Copies the period and clock data from the action and then records its Id. Plays built
        /// through the other constructor keep ActionId null.
        /// </summary>
        protected AggregatedPlayBase(ActionType actionType, int playByPlayId, Score score, TeamAdvantage? powerPlayTeamAdvantage, IGameAction action, TeamId? playPerformingTeamId) : this(actionType, playByPlayId, score, powerPlayTeamAdvantage, action.PeriodSequenceNumber, action.GameClock, action.GameClockElapsed, action.PeriodType, playPerformingTeamId)
        {
            ActionId = action.Id;
        }

        protected AggregatedPlayBase(ActionType actionType, int playByPlayId, Score score, TeamAdvantage? powerPlayTeamAdvantage, int periodSequenceNumber, TimeSpan gameClock, TimeSpan gameClockElapsed, PeriodType periodType, TeamId? playPerformingTeamId)
        {
            ActionType = actionType;
            PlayByPlayId = playByPlayId;
            Score = score;
            PowerPlayTeamAdvantage = powerPlayTeamAdvantage;
            PeriodSequenceNumber = periodSequenceNumber;
            GameClock = gameClock;
            // The elapsed clock is stored as converted by ToReportTime(false), while GameClock
            // keeps the value it was given.
            GameClockElapsed = gameClockElapsed.ToReportTime(false);
            PeriodType = periodType;
            PlayPerformingTeamId = playPerformingTeamId;
        }

        public int PlayByPlayId { get; }

        public Score Score { get; }

        public TeamAdvantage? PowerPlayTeamAdvantage { get; }

        public Guid? ActionId { get; }

        public ActionType ActionType { get; }

        public TimeSpan GameClock { get; }

        public TimeSpan GameClockElapsed { get; }

        public int PeriodSequenceNumber { get; }

        public PeriodType PeriodType { get; }

        public TeamId? PlayPerformingTeamId { get; }

        // Some plays need an extra line to display the game clock rather than having it included on the same line with the play
        public bool IsGameClockIncludedAsSeparatePlay => IncludeGameClock && GameClockAndPlayTokensSeparator == "\r\n";

        protected virtual bool IncludeGameClock => true;

        protected virtual string GameClockAndPlayTokensSeparator => " ";

        public abstract string GetPlayText();

        public abstract string GetPlayTokens();

        /// <summary>
        /// With the defaults, a 12:05 clock and tokens "X" give "T:12:05 X". A separator of "\r\n"
        /// would put the clock on its own line, which is the case IsGameClockIncludedAsSeparatePlay
        /// reports.
        /// </summary>
        public string GetPlay()
        {
            if (!IncludeGameClock)
            {
                return GetPlayTokens();
            }

            string gameClock = $"T:{GameClock:mm\\:ss}";
            string play = GetPlayTokens();
            return gameClock + GameClockAndPlayTokensSeparator + play;
        }
    }
}
