/*
 * Marks a shootout as confirmed. The flag is fixed at true by its initializer and has no setter.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shootouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShootoutConfirmedEvent : IceHockeyEvent
    {
        [DataMember(Name = "isConfirmed")]
        public bool IsConfirmed { get; } = true;
    }
}
