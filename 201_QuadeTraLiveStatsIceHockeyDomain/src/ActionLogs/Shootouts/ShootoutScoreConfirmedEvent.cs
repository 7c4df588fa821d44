/*
 * Marks a shootout score as confirmed. The flag has no setter and is initialized to true.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shootouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShootoutScoreConfirmedEvent : IceHockeyEvent
    {
        [DataMember(Name = "isScoreConfirmed")]
        public bool IsScoreConfirmed { get; } = true;
    }
}
