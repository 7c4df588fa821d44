/*
 * Records the shootout type chosen, together with a count of missing rounds.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shootouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShootoutTypeSetEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public ShootoutTypeSetEvent()
        {
        }

        /// <summary>
        /// Both values are stored as given. The count is a plain int, so zero or a negative value
        /// is not rejected here.
        /// </summary>
        public ShootoutTypeSetEvent(
            ShootoutType shootoutType, int missingRoundCount)
        {
            ShootoutType = shootoutType;
            MissingRoundCount = missingRoundCount;
        }

        [DataMember(Name = "shootoutType")]
        public ShootoutType ShootoutType { get; set; }

        [DataMember(Name = "missingRoundCount")]
        public int MissingRoundCount { get; set; }
    }
}
