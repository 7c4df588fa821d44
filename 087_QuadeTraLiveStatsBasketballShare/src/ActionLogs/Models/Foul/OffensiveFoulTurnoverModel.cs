/*
 * Represents the turnover caused by an offensive foul, as a child action of that foul. Its subtype
 * is always Offensive.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul
{
    [DataContract]
    public sealed class OffensiveFoulTurnoverModel : ChildGameAction
    {
        /// <summary>
        /// Only the turnover id is new. The foul's id becomes ParentId, and its time, field
        /// location, team and player are taken from the foul here.
        /// </summary>
        public OffensiveFoulTurnoverModel(int turnoverId, FoulModel foul)
        {
            Id = turnoverId;
            ParentId = foul.Id;
            InGameTime = foul.InGameTime;
            FieldLocation = foul.FieldLocation;
            TeamId = foul.TeamId;
            Player = foul.Player;
        }

        [DataMember(IsRequired = true, Name = "subtype")]
        public TurnoverSubtype Subtype => TurnoverSubtype.Offensive;

        public override ActionType ActionType => ActionType.OffensiveFoulTurnover;
    }
}
