/*
 * Represents one continuous stretch of numerical advantage within a power-play opportunity: its
 * start and end position, and the face-offs, shots and goals recorded while it ran. PowerPlayValue
 * opens it with start data and the current participation, fills the counters and id lists during
 * replay, and closes it by setting the end fields.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models
{
    public class PowerPlayDuration : Equatable
    {
        /// <summary>
        /// All id lists are created here and exposed without setters, so they are never null; the
        /// face-off counts come straight from them.
        /// </summary>
        public PowerPlayDuration(Guid powerPlayId)
        {
            PowerPlayId = powerPlayId;
            FaceOffIds = new List<Guid>();
            OppositionFaceOffIds = new List<Guid>();
            ShotsOnGoalIds = new List<Guid>();
            OppositionShotsOnGoalIds = new List<Guid>();
            OppositionGoalIds = new List<Guid>();
            GoalIds = new List<Guid>();
        }

        public Guid PowerPlayId { get; }
        public int FaceOffs => FaceOffIds.Count;
        public int OppositionFaceOffs => OppositionFaceOffIds.Count;
        /// <summary>
        /// Shot and goal totals are kept apart from the id lists because one action can add several
        /// shots or goals while its id is listed only once.
        /// </summary>
        public int ShotsOnGoal { get; set; }
        public int OppositionShotsOnGoal { get; set; }
        public int Goals { get; set; }
        public int OppositionGoals { get; set; }

        public TeamId TeamWithAdvantage { get; set; }
        public TimeSpan StartGameClock { get; set; }
        public TimeSpan StartGameClockElapsed { get; set; }
        /// <summary>
        /// The duration counts as open while EndGameClock and EndPeriodId are both null.
        /// </summary>
        public TimeSpan? EndGameClock { get; set; }
        public TimeSpan? EndGameClockElapsed { get; set; }
        public Guid? EndPeriodId { get; set; }
        public Guid StartPeriodId { get; set; }
        public int StartPeriodSequenceNumber { get; set; }
        public int? EndPeriodSequenceNumber { get; set; }
        public Guid StartActionId { get; set; }
        public Guid? EndActionId { get; set; }

        public List<Guid> FaceOffIds { get; }
        public List<Guid> OppositionFaceOffIds { get; }
        public List<Guid> ShotsOnGoalIds { get; }
        public List<Guid> OppositionShotsOnGoalIds { get; }
        public List<Guid> GoalIds { get; }
        public List<Guid> OppositionGoalIds { get; }
        public Participation Participation { get; set; }
    }
}
