/*
 * Records which player took one team's shot in one shootout round, addressed by team and round
 * index.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shootouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShootoutShotPlayerSetEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public ShootoutShotPlayerSetEvent()
        {
        }

        /// <summary>
        /// The player id is nullable, so a round's shooter can be left unset. The round index is
        /// stored without any range check.
        /// </summary>
        public ShootoutShotPlayerSetEvent(TeamId teamId, Guid? playerId, int shootoutRoundIndex)
        {
            TeamId = teamId;
            PlayerId = playerId;
            ShootoutRoundIndex = shootoutRoundIndex;
        }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "playerId")]
        public Guid? PlayerId { get; set; }

        [DataMember(Name = "shootoutRoundIndex")]
        public int ShootoutRoundIndex { get; set; }
    }
}
