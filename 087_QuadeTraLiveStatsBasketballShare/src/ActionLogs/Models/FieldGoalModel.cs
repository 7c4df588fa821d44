/*
 * Describes a field goal in the action log as a serializable data contract. It holds the shot
 * subtype, a fast-break flag, change flags set by edits, and an attached block alongside the
 * assist and rebound it inherits. GetChildren and RemoveChild let callers walk and detach the
 * child actions, and Points derives the shot value from its location.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models
{
    [DataContract]
    public class FieldGoalModel : ScoringActionModel
    {
        [DataMember(IsRequired = true, Name = "subtype")]
        public FieldGoalSubtype Subtype { get; set; }

        [DataMember(IsRequired = true, Name = "isFastBreak")]
        public bool IsFastBreak { get; set; }

        /// <summary>
        /// Set only by edits; each edit recomputes these three flags against the values it
        /// replaces.
        /// </summary>
        [DataMember(Name = "isScoringChanged")]
        public bool IsScoreChanged { get; set; }

        [DataMember(Name = "isTeamChanged")]
        public bool IsTeamChanged { get; set; }

        [DataMember(Name = "isLocationChanged")]
        public bool IsLocationChanged { get; set; }

        [DataMember(Name = "assist")]
        public BlockModel Block { get; set; }

        /// <summary>
        /// Yields children in a fixed order (assist, block, rebound) and skips empty slots, so a
        /// shot with no children yields nothing.
        /// </summary>
        public override IEnumerable<ChildGameAction> GetChildren()
        {
            if (Assist != null)
            {
                yield return Assist;
            }

            if (Block != null)
            {
                yield return Block;
            }

            if (Rebound != null)
            {
                yield return Rebound;
            }
        }

        /// <summary>
        /// Matches by reference, not by equality, and checks every slot, so an action held in two
        /// slots is cleared from both; an action not attached here changes nothing.
        /// </summary>
        public override void RemoveChild(ChildGameAction action)
        {
            if (ReferenceEquals(Assist, action))
            {
                Assist = null;
            }

            if (ReferenceEquals(Block, action))
            {
                Block = null;
            }

            if (ReferenceEquals(Rebound, action))
            {
                Rebound = null;
            }
        }

        /// <summary>
        /// Without a location the shot counts 0; otherwise only Two gives 2, and any other
        /// ScoringPoints value gives 3.
        /// </summary>
        public override int Points
        {
            get
            {
                if (FieldLocation == null)
                {
                    return 0;
                }
                return FieldLocation.ScoringPoints != ScoringPointsDto.Two ? 3 : 2;
            }
        }
    }
}
