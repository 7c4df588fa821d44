/*
 * Data contract for one shootout round, holding a shooter id and a shot outcome for each team.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Shootouts
{
    /// <summary>
    /// One shootout round: each team's shooter and the outcome of the shot.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class ShootoutRound
    {
        /// <summary>
        /// Ids and outcomes are nullable, so a round can hold one team's attempt before the other
        /// team has shot.
        /// </summary>
        [DataMember(Name = "teamOnePlayerId")]
        public Guid? TeamOnePlayerId { get; set; }

        [DataMember(Name = "teamOneOutcome")]
        public ShootoutShotOutcome? TeamOneOutcome { get; set; }

        [DataMember(Name = "teamTwoPlayerId")]
        public Guid? TeamTwoPlayerId { get; set; }

        [DataMember(Name = "teamTwoOutcome")]
        public ShootoutShotOutcome? TeamTwoOutcome { get; set; }
    }
}
