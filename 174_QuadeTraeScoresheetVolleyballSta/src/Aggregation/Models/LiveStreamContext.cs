using System;
using System.Collections.Generic;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models
{
    /// <summary>
    /// Mutable state shared by all handlers of one fixture; Reset returns it to the pre-match
    /// state.
    /// </summary>
    public class LiveStreamContext
    {
        public MessageSequenceLog MessageSequenceLog { get; }
        public LiveStreamActionLog LiveStreamActionLog { get; }

        /// <summary>
        /// Map with Action Ids as key and internal Ids as value, to update status of Action on sent Messages.
        /// </summary>
        public Dictionary<Guid, Guid> LiveStreamActionIdMap { get; }

        public string FixtureId { get; }

        /// <summary>
        /// Designates what gameset is currently being played, e.g. if set 1 has started currentSet = 1, if 1st echange has just started currentSet = 2 etc
        /// </summary>
        public int CurrentGamesetNumber { get; set; }

        public GamesetState CurrentGamesetState { get; set; }

        /// <summary>
        /// Score in current gameset, team 1
        /// </summary>
        public int TeamOneSetScore { get; set; }

        /// <summary>
        /// Score in current gameset, team 2
        /// </summary>
        public int TeamTwoSetScore { get; set; }

        /// <summary>
        /// Sets won by team one, ended gamesets
        /// </summary>
        public int TeamOneScore { get; set; }

        /// <summary>
        /// Sets won by team two, ended gamesets
        /// </summary>
        public int TeamTwoScore { get; set; }

        public GamesetScoreResult[] EndedGamesets { get; set; }

        public DateTime? GameStartTime { get; set; }

        public DateTime? GameEndTime { get; set; }

        public int? SpectatorCount { get; set; }

        public bool IsCourtExitsMessageRequired { get; set; }

        public GameState GameState { get; set; }

        public LiveStreamContext(string fixtureId)
        {
            FixtureId = fixtureId;
            MessageSequenceLog = new MessageSequenceLog();
            LiveStreamActionLog = new LiveStreamActionLog();
            LiveStreamActionIdMap = new Dictionary<Guid, Guid>();
        }

        /// <summary>
        /// Called on rebootstrap. Clearing the id map means deletes for actions seen before the
        /// reset are ignored until those actions are added again.
        /// </summary>
        public void Reset()
        {
            MessageSequenceLog.Clear();
            LiveStreamActionLog.Clear();
            LiveStreamActionIdMap.Clear();

            CurrentGamesetNumber = 0;
            CurrentGamesetState = GamesetState.Initialized;
            TeamOneSetScore = 0;
            TeamTwoSetScore = 0;
            TeamOneScore = 0;
            TeamTwoScore = 0;
            // An empty array instead of null so readers can enumerate ended gamesets without a
            // null check.
            EndedGamesets = new GamesetScoreResult[0];
            GameStartTime = null;
            GameEndTime = null;
            SpectatorCount = null;
            IsCourtExitsMessageRequired = false;
            // NotStarted blocks publishing until a match phase sets a new state.
            GameState = GameState.NotStarted;
        }
    }
}
