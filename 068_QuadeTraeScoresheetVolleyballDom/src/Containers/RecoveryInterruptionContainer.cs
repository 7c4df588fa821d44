/*
 * Records a recovery interruption for one team player, with its outcome and reason.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers
{
    [DataContract]
    public class RecoveryInterruptionContainer
    {
        [DataMember(Name = "player")]
        public TeamPlayer Player { get; set; }

        [DataMember(Name = "outcome")]
        public RecoveryInterruptionOutcome? Outcome { get; set; }

        [DataMember(Name = "reason")]
        public RecoveryInterruptionReason? Reason { get; set; }

        /// <summary>
        /// Outcome and Reason stay null here; the three-argument constructor assigns all three
        /// properties.
        /// </summary>
        public RecoveryInterruptionContainer()
        {
        }

        public RecoveryInterruptionContainer(
            TeamPlayer player,
            RecoveryInterruptionOutcome outcome,
            RecoveryInterruptionReason reason)
        {
            this.Player = player;
            this.Outcome = outcome;
            this.Reason = reason;
        }
    }
}
