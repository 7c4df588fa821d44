using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    /// <summary>
    /// The attack direction of each team chosen before a kick-off.
    /// </summary>
    [DataContract]
    public class KickOffAttackDirectionsChosenEvent : InGameEvent
    {
        [DataMember(Name = "teamOneAttackDirection")]
        public AttackDirection TeamOneAttackDirection { get; set; }

        [DataMember(Name = "teamTwoAttackDirection")]
        public AttackDirection TeamTwoAttackDirection { get; set; }
    }
}
