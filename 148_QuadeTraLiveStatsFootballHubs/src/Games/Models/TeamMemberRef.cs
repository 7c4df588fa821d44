using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    /// <summary>
    /// Points to a player or staff member by id.
    /// </summary>
    [DataContract]
    public class TeamMemberRef : IEquatable<TeamMemberRef>
    {
        public TeamMemberRef(int id, TeamId teamId, bool isStaff)
        {
            Id = id;
            TeamId = teamId;
            IsStaff = isStaff;
        }

        /// <summary>
        /// Team member id. Team member can either be a player or a staff.
        /// </summary>
        [DataMember(IsRequired = true, Name = "id")]
        public int Id { get; }

        /// <summary>
        /// Id of the team the team member belongs to.
        /// </summary>
        [DataMember(IsRequired = true, Name = "teamId")]
        public TeamId TeamId { get; }

        /// <summary>
        /// Determines whether the team member is a staff.
        /// </summary>
        [DataMember(IsRequired = true, Name = "isStaff")]
        public bool IsStaff { get; set; }

        public static TeamMemberRef Player(int playerId, TeamId teamId) => new TeamMemberRef(playerId, teamId, isStaff: false);
        public static TeamMemberRef Staff(int staffId, TeamId teamId) => new TeamMemberRef(staffId, teamId, isStaff: true);

        #region Equality Members

        /// <summary>
        /// Id, TeamId and IsStaff are compared, so refs from different teams, or a player and a
        /// staff member, with the same id are not equal.
        /// </summary>
        public bool Equals(TeamMemberRef other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Id == other.Id && TeamId == other.TeamId && IsStaff == other.IsStaff;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == GetType() && Equals((TeamMemberRef) obj);
        }

        public override int GetHashCode()
        {
            // Matches Equals by hashing Id, TeamId and IsStaff.
            return HashCode.Combine(Id, TeamId, IsStaff);
        }

        #endregion
    }
}
