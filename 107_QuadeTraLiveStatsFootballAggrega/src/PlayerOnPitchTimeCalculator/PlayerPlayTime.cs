/*
 * Tracks one player's time on the pitch as an ordered list of segments, each tagged with a phase
 * and whether the player kept goal. Substitutions, goalkeeper swaps and phase boundaries either
 * open a segment or set the end of the latest one. FinishAt freezes the record so that every
 * mutator then does nothing, and the totals can be read only after that.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator
{
    public class PlayerPlayTime : IPlayerPlayTime
    {
        /// <summary>
        /// Never empty, because the constructor always adds a first segment through SubIn, so
        /// First() and Last() below always find one.
        /// </summary>
        private readonly List<PlayTime> playTimes = new();
        /// <summary>
        /// Set only by FinishAt. Every mutator returns early once it is true, and the totals throw
        /// until it is.
        /// </summary>
        private bool isFinished;

        public PlayerPlayTime(int playerId, Phase phase, PlayTimeMark startAt, bool playedAsGoalkeeper)
        {
            PlayerId = playerId;
            SubIn(
                phase,
                startAt,
                playedAsGoalkeeper);
        }

        public int PlayerId { get; }
        internal bool IsOnPitch { get; private set; }
        internal bool PlaysAsGoalkeeper { get; private set; }

        internal void SubIn(Phase phase, PlayTimeMark time, bool playsAsGoalkeeper)
        {
            if (isFinished)
            {
                return;
            }

            playTimes.Add(new PlayTime(phase, time, playsAsGoalkeeper));
            IsOnPitch = true;
            PlaysAsGoalkeeper = playsAsGoalkeeper;
        }

        /// <summary>
        /// Closes the latest segment. A later FinishAt on the same segment replaces this end.
        /// </summary>
        internal void SubOut(PlayTimeMark time)
        {
            if (isFinished)
            {
                return;
            }

            playTimes.Last().FinishAt(time);
            IsOnPitch = false;
            PlaysAsGoalkeeper = false;
        }

        /// <summary>
        /// Splits the current segment so time before the change counts as outfield play and time
        /// after it counts in goal. Ignored when the player is off the pitch.
        /// </summary>
        internal void StartAsGoalKeeper(Phase phase, PlayTimeMark time)
        {
            if (isFinished || !IsOnPitch)
            {
                return;
            }

            playTimes.Last().FinishAt(time);
            SubIn(phase, time, true);
        }

        /// <summary>
        /// Mirrors StartAsGoalKeeper but adds the segment directly, so IsOnPitch stays true while
        /// the goalkeeper flag is cleared.
        /// </summary>
        internal void EndAsGoalKeeper(Phase phase, PlayTimeMark time)
        {
            if (isFinished || !IsOnPitch)
            {
                return;
            }

            playTimes.Last().FinishAt(time);
            playTimes.Add(new PlayTime(phase, time, false));
            PlaysAsGoalkeeper = false;
        }

        /// <summary>
        /// Called at a phase start: opens a segment in the new phase with the current goalkeeper
        /// flag, but only for players still on the pitch.
        /// </summary>
        internal void StartAtIfStillOnPitch(Phase phase, PlayTimeMark time)
        {
            if (isFinished)
            {
                return;
            }

            if (IsOnPitch)
            {
                SubIn(phase, time, PlaysAsGoalkeeper);
            }
        }

        /// <summary>
        /// IsOnPitch stays true so the next phase start can open a fresh segment. If none follows,
        /// FinishAt later rewrites this same end.
        /// </summary>
        internal void EndAtIfStillOnPitch(PlayTimeMark finishTime)
        {
            if (isFinished)
            {
                return;
            }

            if (IsOnPitch)
            {
                playTimes.Last().FinishAt(finishTime);
            }
        }

        internal void FinishAt(PlayTimeMark time)
        {
            if (isFinished)
            {
                return;
            }

            EndAtIfStillOnPitch(time);

            isFinished = true;
            IsOnPitch = false;
            PlaysAsGoalkeeper = false;
        }

        public PlayTimeMark GetTotalTimeInPhase(Phase phase)
        {
            return AggregateTotalPlayTime(playTimes.Where(p => p.Phase == phase));
        }

        public PhaseTime GetInitialEntryGameTime()
        {
            var playTime = playTimes.First();
            return new PhaseTime(playTime.Phase, playTime.StartTime.GameClock);
        }

        public PlayTimeMark GetTotalTime()
        {
            return AggregateTotalPlayTime(playTimes);
        }

        public PlayTimeMark GetTotalTimeAsGoalkeeper()
        {
            return AggregateTotalPlayTime(playTimes.Where(p => p.PlayedAsGoalkeeper));
        }

        public PlayTimeMark GetTotalTimeAsGoalkeeperInPhase(Phase phase)
        {
            return AggregateTotalPlayTime(playTimes.Where(p => p.PlayedAsGoalkeeper && p.Phase == phase));
        }

        /// <summary>
        /// Starts from PlayTimeMark.Zero, so an empty selection yields zero.
        /// </summary>
        private PlayTimeMark AggregateTotalPlayTime(IEnumerable<PlayTime> playTimesToAggregate)
        {
            if (!isFinished)
            {
                throw new ArgumentException("Need to call finish method to indicate end time for player.");
            }

            return playTimesToAggregate
                .Aggregate(PlayTimeMark.Zero, (span, time) => span.Add(time.GetPlayTime()));
        }

        private class PlayTime
        {
            public bool PlayedAsGoalkeeper { get; }
            public Phase Phase { get; }
            public PlayTimeMark StartTime { get; }
            private PlayTimeMark? finishTime;

            public PlayTime(Phase phase, PlayTimeMark startTime, bool playedAsGoalkeeper)
            {
                Phase = phase;
                StartTime = startTime;
                PlayedAsGoalkeeper = playedAsGoalkeeper;
            }

            public void FinishAt(PlayTimeMark time)
            {
                finishTime = time;
            }

            /// <summary>
            /// Segments never closed count as zero, and negative differences are clamped to zero. A
            /// positive clock span that stays within one minute counts as one minute: a start of
            /// 10:20 at minute 11 and a finish of 10:50 at minute 11 give 30 seconds and minute 1.
            /// </summary>
            public PlayTimeMark GetPlayTime()
            {
                if (finishTime == null)
                {
                    return PlayTimeMark.Zero;
                }
                else
                {
                    var timeSpan = finishTime.GameClock.Subtract(StartTime.GameClock);
                    var minute = finishTime.Minute - StartTime.Minute;
                    timeSpan = timeSpan < TimeSpan.Zero ? TimeSpan.Zero : timeSpan;
                    minute = minute < 0 ? 0 : minute;
                    minute = minute == 0 && timeSpan > TimeSpan.Zero ? 1 : minute;
                    return new PlayTimeMark(timeSpan, minute);
                }
            }
        }
    }
}
