/*
 * Serializable base for every action-log entry, holding its id, team, optional player and field
 * location, in-game time, flags, disabled state and metadata. CopyCommonAttributes lets one action
 * take its timing, location, team and optionally its player from another action.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase
{
    [DataContract]
    public abstract class GameAction : IIdentifiable<int>
    {
        /// <summary>
        /// Abstract and get-only: each concrete subclass fixes its own action type, and it is
        /// written out as "actionType".
        /// </summary>
        [DataMember(IsRequired = true, Name = "actionType")]
        public abstract ActionType ActionType { get; }

        [DataMember(IsRequired = true, Name = "id")]
        public int Id { get; set; }

        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamIdDto TeamId { get; set; }

        [DataMember(IsRequired = false, Name = "player")]
        public virtual PlayerModel? Player { get; set; }

        [DataMember(IsRequired = false, Name = "fieldLocation")]
        public virtual ActionPositionModel? FieldLocation { get; set; }

        [DataMember(IsRequired = true, Name = "inGameTime")]
        public InGameTimeModel InGameTime { get; set; }

        [DataMember(IsRequired = true, Name = "flags")]
        public FlagModel[] Flags { get; set; }

        [DataMember(IsRequired = false, Name = "isDisabled")]
        public bool IsDisabled { get; set; } = false;

        /// <summary>
        /// Declared required, so every object initializer must set Metadata, and init-only keeps it
        /// fixed afterward.
        /// </summary>
        [DataMember]
        public required Metadata Metadata { get; init; }

        /// <summary>
        /// Overwrites this action's time, location and team from the source action. Player is
        /// replaced only when copyPlayer is true, and the team becomes the source team's Opponent()
        /// result when isTeamOpposite is true.
        /// </summary>
        public void CopyCommonAttributes(GameAction action, bool isTeamOpposite = false, bool copyPlayer = false)
        {
            InGameTime = action.InGameTime.Copy();
            // A null source location stays null instead of throwing, because of the
            // null-conditional call.
            FieldLocation = action.FieldLocation?.Copy();
            // When copyPlayer is false, the current Player is assigned back to itself, so it stays
            // unchanged.
            Player = copyPlayer ? action.Player : Player;
            TeamId = isTeamOpposite ? action.TeamId.Opponent() : action.TeamId;
        }
    }
}
