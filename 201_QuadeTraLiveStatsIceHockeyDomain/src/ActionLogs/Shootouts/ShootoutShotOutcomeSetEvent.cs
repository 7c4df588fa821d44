/*
 * Records the outcome of one team's shot in one shootout round, addressed by team and round index.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shootouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShootoutShotOutcomeSetEvent : IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public ShootoutShotOutcomeSetEvent()
        {
        }

        /// <summary>
        /// The outcome is nullable, so a shot can be recorded with no outcome while the team and
        /// round index still identify it. The index is stored without a range check.
        /// </summary>
        public ShootoutShotOutcomeSetEvent(
            TeamId teamId,
            ShootoutShotOutcome? shootoutShotOutcome,
            int shootoutRoundIndex)
        {
            TeamId = teamId;
            ShootoutShotOutcome = shootoutShotOutcome;
            ShootoutRoundIndex = shootoutRoundIndex;
        }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "shootoutShotOutcome")]
        public ShootoutShotOutcome? ShootoutShotOutcome { get; set; }

        [DataMember(Name = "shootoutRoundIndex")]
        public int ShootoutRoundIndex { get; set; }
    }
}
