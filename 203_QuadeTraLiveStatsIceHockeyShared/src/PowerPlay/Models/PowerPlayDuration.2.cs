/*
 * Records one stretch of a power play: where and when it started and ended, which team had the
 * advantage, the players on ice, and the face-offs, shots on goal and goals for each side. Each
 * event type is kept both as a list of action ids and as a separate count. Equality is by value
 * and takes in both the counts and the id lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models
{
    public class PowerPlayDuration : Equatable
    {
        /// <summary>
        /// Every id list starts empty rather than null, so the equality loops can sort them without
        /// null checks.
        /// </summary>
        public PowerPlayDuration(Guid powerPlayId)
        {
            PowerPlayId = powerPlayId;
            FaceOffIds = new List<Guid>();
            OppositionFaceOffIds = new List<Guid>();
            GoalIds = new List<Guid>();
            OppositionGoalIds = new List<Guid>();
            ShotsOnGoalIds = new List<Guid>();
            OppositionShotsOnGoalIds = new List<Guid>();
        }

        public Guid PowerPlayId { get; set; }
        public Guid StartPeriodId { get; set; }
        public int StartPeriodSequenceNumber { get; set; }
        /// <summary>
        /// The end fields are nullable, while the start fields always hold a value.
        /// </summary>
        public Guid? EndPeriodId { get; set; }
        public int? EndPeriodSequenceNumber { get; set; }
        public TimeSpan StartGameClock { get; set; }
        public TimeSpan StartGameClockElapsed { get; set; }
        public TimeSpan? EndGameClock { get; set; }
        public TimeSpan? EndGameClockElapsed { get; set; }
        public Guid StartActionId { get; set; }
        public Guid? EndActionId { get; set; }
        public Participation Participation { get; set; }
        public TeamId TeamWithAdvantage { get; set; }

        public List<Guid> FaceOffIds { get; set; }
        public List<Guid> OppositionFaceOffIds { get; set; }
        public List<Guid> GoalIds { get; set; }
        public List<Guid> OppositionGoalIds { get; set; }
        public List<Guid> ShotsOnGoalIds { get; set; }
        public List<Guid> OppositionShotsOnGoalIds { get; set; }
        
        /// <summary>
        /// These counts are stored apart from the id lists and are not derived from them here, so
        /// whoever updates one must keep the other in step.
        /// </summary>
        public int ShotsOnGoal { get; set; }
        public int OppositionShotsOnGoal { get; set; }
        public int Goals { get; set; }
        public int OppositionGoals { get; set; }

        /// <summary>
        /// PowerPlayId, the period sequence numbers, the elapsed clocks and Participation are left
        /// out of equality. Each id list is sorted before it is yielded, so order within a list
        /// does not matter but repeats do: [a, b] equals [b, a], while [a, a] does not equal [a].
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return StartPeriodId;
            yield return EndPeriodId;
            yield return StartGameClock;
            yield return EndGameClock;
            yield return StartActionId;
            yield return EndActionId;
            yield return TeamWithAdvantage;
            yield return ShotsOnGoal;
            yield return OppositionShotsOnGoal;
            yield return Goals;
            yield return OppositionGoals;
            foreach (var faceoff in FaceOffIds.OrderBy(x => x))
            {
                yield return faceoff;
            }
            foreach (var faceoff in OppositionFaceOffIds.OrderBy(x => x))
            {
                yield return faceoff;
            }
            foreach (var faceoff in ShotsOnGoalIds.OrderBy(x => x))
            {
                yield return faceoff;
            }
            foreach (var faceoff in OppositionShotsOnGoalIds.OrderBy(x => x))
            {
                yield return faceoff;
            }
            foreach (var faceoff in GoalIds.OrderBy(x => x))
            {
                yield return faceoff;
            }
            foreach (var faceoff in OppositionGoalIds.OrderBy(x => x))
            {
                yield return faceoff;
            }
        }
    }
}
