/*
 * Models a fighting foul as a parent game action without children. For each team it holds the
 * people involved and the number of free throws to shoot, plus a confirmation flag. Each
 * FightingPerson pairs a person with the role, foul subtype and id of their own foul, and
 * serializes only the person's LiveStats id. SortFighterList orders one team's list with
 * FightingPerson.CompareTo, which ranks by role, then by staff type or shirt number, then by foul
 * id.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.FightingFoul
{
    [DataContract]
    public sealed class FightingFoulModel : ParentGameAction, IConfirmableGameAction
    {
        [DataMember(IsRequired = true, Name = "team1Fighters")]
        public List<FightingPerson> Team1Fighters { get; private set; } = [];

        [DataMember(IsRequired = true, Name = "team2Fighters")]
        public List<FightingPerson> Team2Fighters { get; private set; } = [];

        /// <summary>
        /// The fighter lists start empty, and callers fill them through GetTeamFighters.
        /// </summary>
        public FightingFoulModel(int fightingFoulId, InGameTimeModel inGameTime)
        {
            Id = fightingFoulId;
            InGameTime = inGameTime;
        }

        /// <summary>
        /// Fighters live in the team lists rather than as child actions, so this returns nothing
        /// and RemoveChild has nothing to remove.
        /// </summary>
        public override IEnumerable<ChildGameAction> GetChildren() => [];

        public override ActionType ActionType => ActionType.Foul;

        [DataMember(IsRequired = true, Name = "team1TotalFreeThrowsToBeShot")]
        public int Team1TotalFreeThrowsToBeShot { get; set; }

        [DataMember(IsRequired = true, Name = "team2TotalFreeThrowsToBeShot")]
        public int Team2TotalFreeThrowsToBeShot { get; set; }

        [DataMember(IsRequired = true, Name = "isConfirmed")]
        public bool IsConfirmed { get; set; }

        public override void RemoveChild(ChildGameAction action)
        {
        }

        /// <summary>
        /// Any teamId other than Team1 selects Team2's list.
        /// </summary>
        public void SortFighterList(TeamIdDto teamId)
        {
            if (teamId == TeamIdDto.Team1)
                Team1Fighters.Sort();
            else
                Team2Fighters.Sort();
        }

        /// <summary>
        /// Returns the stored list itself, so a caller's additions change this model and stay
        /// unsorted until SortFighterList is called.
        /// </summary>
        public List<FightingPerson> GetTeamFighters(TeamIdDto teamId)
        {
            return teamId == TeamIdDto.Team1 ? Team1Fighters : Team2Fighters;
        }
    }

    [DataContract]
    public sealed class FightingPerson : IComparable<FightingPerson>
    {
        [IgnoreDataMember]
        public required PersonModelBase Person { get; set; }

        /// <summary>
        /// Person is excluded from serialization, so only this id is written. It is null when
        /// Person is null.
        /// </summary>
        [DataMember(IsRequired = false, Name = "personId")]
        public long? PersonId => Person?.Id.LiveStatsId;

        [DataMember(IsRequired = true, Name = "role")]
        public required PersonRole Role { get; set; }

        [DataMember(IsRequired = true, Name = "foulType")]
        public required FoulSubtype FoulType { get; set; }

        [DataMember(IsRequired = true, Name = "foulId")]
        public required int FoulId { get; set; }

        /// <summary>
        /// A null other sorts before this one.
        /// </summary>
        public int CompareTo(FightingPerson? other)
        {
            if (ReferenceEquals(this, other))
                return 0;
            if (other is null)
                return 1;

            // Roles are ordered by their PersonRole enum values.
            var sortResult = Role.CompareTo(other.Role);
            if (sortResult != 0)
                return sortResult;

            //sort staff members by type
            if (Role == PersonRole.TeamMember && Person is TeamMemberModel teamMember1
                && other.Person is TeamMemberModel teamMember2)
            {
                // Equal staff types return 0 here without falling back to FoulId. If either
                // TeamMember person is not a TeamMemberModel, the comparison moves on to the
                // player and foul id checks.
                return teamMember1.Type.CompareTo(teamMember2.Type);
            }

            //sort players by shirt number
            if (Person is PlayerModel player1 && other.Person is PlayerModel player2)
            {
                // Uses ShirtNumber ordering. Equal shirt numbers return 0 without comparing
                // FoulId.
                return player1.SortableShirtNumber.CompareTo(player2.SortableShirtNumber);
            }

            //if nothing matched sort by foulId
            return FoulId.CompareTo(other.FoulId);
        }
    }
}
