/*
 * Records the removal of one shootout round, chosen by its index. The index is a plain int, so no
 * range is enforced here.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shootouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShootoutRoundRemovedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public ShootoutRoundRemovedEvent()
        {
        }

        public ShootoutRoundRemovedEvent(int shootoutRoundIndex)
        {
            ShootoutRoundIndex = shootoutRoundIndex;
        }

        [DataMember(Name = "shootoutRoundIndex")]
        public int ShootoutRoundIndex { get; set; }
    }
}
