/*
 * Describes one free throw of a set in the action log. Its place in the set (SequenceNumber of
 * SequenceLength) is mapped through a fixed table to a subtype such as second of two, and that
 * subtype is computed on each read rather than stored. Each free throw is worth one point and may
 * carry an assist and a rebound, but no block. The foul link and awarded count have no DataMember
 * attribute, so data-contract serialization leaves them out.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models
{
    [DataContract]
    public class FreeThrowModel : ScoringActionModel
    {
        /// <summary>
        /// Rows are indexed by sequence length minus one, and columns by sequence number minus one.
        /// </summary>
        private static readonly FreeThrowSubtype[][] FreeThrowTypeIndex = new[]
        {
            new FreeThrowSubtype[] { FreeThrowSubtype.Throw1Of1 },
            new[] { FreeThrowSubtype.Throw1Of2, FreeThrowSubtype.Throw2Of2 },
            new[] { FreeThrowSubtype.Throw1Of3, FreeThrowSubtype.Throw2Of3, FreeThrowSubtype.Throw3Of3 },
        };

        public int? CausedByFoulId { get; set; }
        public AwardedFreeThrows? AwardedFreeThrows { get; set; }

        [DataMember(IsRequired = true, Name = "sequenceNumber")]
        public int SequenceNumber { get; set; }

        [DataMember(IsRequired = true, Name = "sequenceLength")]
        public int SequenceLength { get; set; }

        /// <summary>
        /// Also read during serialization, so an out-of-range number or length makes that read fail
        /// the range checks below.
        /// </summary>
        [DataMember(IsRequired = true, Name = "subtype")]
        public FreeThrowSubtype Subtype => GetFreeThrowType(SequenceNumber, SequenceLength);

        [DataMember(IsRequired = true, Name = "isFastBreak")]
        public bool IsFastBreak { get; set; }

        [DataMember(Name = "isScoreChanged")]
        public bool IsScoreChanged { get; set; }

        [DataMember(IsRequired = true, Name = "setId")]
        public Guid SetId { get; set; }

        public override int Points => 1;

        /// <summary>
        /// Worked example: number 2 of length 3 passes both checks and reads
        /// FreeThrowTypeIndex[2][1], which is Throw2Of3. The length is checked first so that the
        /// number's upper bound is itself valid; a length of 0 or 4, or a number of 0 or above the
        /// length, is rejected before indexing.
        /// </summary>
        private static FreeThrowSubtype GetFreeThrowType(int sequenceNumber, int sequenceLength)
        {
            Guard.ArgumentWithinRange(sequenceLength, 1, 3, nameof(sequenceLength));
            Guard.ArgumentWithinRange(sequenceNumber, 1, sequenceLength, nameof(sequenceNumber));

            return FreeThrowTypeIndex[sequenceLength - 1][sequenceNumber - 1];
        }

        /// <summary>
        /// Same order as a field goal without the block slot: assist first, then rebound.
        /// </summary>
        public override IEnumerable<ChildGameAction> GetChildren()
        {
            if (Assist != null)
            {
                yield return Assist;
            }

            if (Rebound != null)
            {
                yield return Rebound;
            }
        }

        /// <summary>
        /// Clears by reference identity; an action held in neither slot is ignored.
        /// </summary>
        public override void RemoveChild(ChildGameAction action)
        {
            if (ReferenceEquals(Assist, action))
            {
                Assist = null;
            }

            if (ReferenceEquals(Rebound, action))
            {
                Rebound = null;
            }
        }
    }
}
