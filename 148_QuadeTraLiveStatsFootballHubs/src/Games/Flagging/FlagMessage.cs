/*
 * Carries one flag on an action container, optionally tied to a team member, and serializes as a
 * required "flag" plus an optional "teamMember". Two messages are equal when both flag and member
 * match, so they can be compared and deduplicated in sets.
 */
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Flagging
{
    [DataContract]
    public class FlagMessage : IEquatable<FlagMessage>
    {
        [DataMember(IsRequired = true, Name = "flag")]
        public ActionContainerFlag Flag { get; }
        [DataMember(Name = "teamMember")]
        public TeamMemberRef TeamMember { get; }
        public FlagMessage(ActionContainerFlag flag, TeamMemberRef teamMember = null)
        {
            Flag       = flag;
            TeamMember = teamMember;
        }
        public bool Equals(FlagMessage other)
        {
            if (other is null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // Members compare through their own Equals, and two null members count as equal.
            return Flag == other.Flag && Equals(TeamMember, other.TeamMember);
        }
        public override bool Equals(object? obj)
        {
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;

            // A subclass instance never equals a base instance, even when their values match.
            return obj.GetType() == GetType() && Equals((FlagMessage) obj);
        }
        public override int GetHashCode()
        {
            unchecked
            {
                return ((int) Flag * 397) ^ (TeamMember != null ? TeamMember.GetHashCode() : 0);
            }
        }

        public static bool operator ==(FlagMessage left, FlagMessage right)
        {
            // Two nulls are equal, and a null never equals a non-null.
            return left?.Equals(right) ?? right is null;
        }

        public static bool operator !=(FlagMessage left, FlagMessage right)
        {
            return !(left == right);
        }
    }
}
