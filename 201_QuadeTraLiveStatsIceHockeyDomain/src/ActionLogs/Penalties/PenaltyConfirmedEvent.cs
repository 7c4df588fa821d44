/*
 * Confirms a penalty together with the array of fouls it consists of, which is stored as passed.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Penalties;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyConfirmedEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public PenaltyConfirmedEvent()
        {
        }

        public PenaltyConfirmedEvent(Foul[] fouls)
        {
            Fouls = fouls;
        }

        [DataMember(Name = "fouls")]
        public Foul[] Fouls { get; set; }
    }
}
