using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// A member of a team's staff, by role (the TeamStaffRole values).
    /// </summary>
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class TeamStaffMember
    {
        [DataMember(Name = "role")]
        public TeamStaffRole Role { get; set; }
    }
}
