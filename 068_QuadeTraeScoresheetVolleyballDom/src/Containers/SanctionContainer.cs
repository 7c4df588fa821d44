/*
 * Records a sanction: the sanctioned team, what it was for, the sanctioned player, its type and
 * outcome, and a player substituted in. SanctionedTeamId is the only non-nullable property. The
 * four constructors differ in which optional values they accept: the team only; every value; every
 * value except the type, which is set to null; or the type without either player id, both of which
 * are set to null.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers
{
    [DataContract]
    public class SanctionContainer
    {
        [DataMember(Name = "sanctionedTeamId")]
        public TeamId SanctionedTeamId { get; set; }

        [DataMember(Name = "sanctionFor")]
        public SanctionFor? SanctionFor { get; set; }

        [DataMember(Name = "sanctionedPlayerId")]
        public long? SanctionedPlayerId { get; set; }

        [DataMember(Name = "sanctionType")]
        public SanctionType? SanctionType { get; set; }

        [DataMember(Name = "sanctionOutcome")]
        public SanctionOutcome? SanctionOutcome { get; set; }

        [DataMember(Name = "substitutedInPlayerId")]
        public long? SubstitutedInPlayerId { get; set; }

        public SanctionContainer()
        {
        }

        /// <summary>
        /// Sets only the team, so every nullable property stays null.
        /// </summary>
        public SanctionContainer(TeamId sanctionedTeamId)
        {
            this.SanctionedTeamId = sanctionedTeamId;
        }

        /// <summary>
        /// sanctionFor is non-nullable here and in the next two constructors, so SanctionFor is
        /// never null when one of the last three constructors is used.
        /// </summary>
        public SanctionContainer(
            TeamId sanctionedTeamId,
            SanctionFor sanctionFor,
            SanctionOutcome? sanctionOutcome,
            long? sanctionedPlayerId,
            SanctionType? sanctionType,
            long? substitutedInPlayerId)
        {
            this.SanctionedTeamId = sanctionedTeamId;
            this.SanctionFor = sanctionFor;
            this.SanctionedPlayerId = sanctionedPlayerId;
            this.SanctionType = sanctionType;
            this.SanctionOutcome = sanctionOutcome;
            this.SubstitutedInPlayerId = substitutedInPlayerId;
        }

        /// <summary>
        /// For a sanction with no type: SanctionType is set to null explicitly.
        /// </summary>
        public SanctionContainer(
            TeamId sanctionedTeamId,
            SanctionFor sanctionFor,
            SanctionOutcome? sanctionOutcome,
            long? sanctionedPlayerId,
            long? substitutedInPlayerId)
        {
            this.SanctionedTeamId = sanctionedTeamId;
            this.SanctionFor = sanctionFor;
            this.SanctionedPlayerId = sanctionedPlayerId;
            this.SanctionType = null;
            this.SanctionOutcome = sanctionOutcome;
            this.SubstitutedInPlayerId = substitutedInPlayerId;
        }

        /// <summary>
        /// For a sanction with no player: both player ids are set to null.
        /// </summary>
        public SanctionContainer(
            TeamId sanctionedTeamId,
            SanctionFor sanctionFor,
            SanctionOutcome? sanctionOutcome,
            SanctionType? sanctionType)
        {
            this.SanctionedTeamId = sanctionedTeamId;
            this.SanctionFor = sanctionFor;
            this.SanctionedPlayerId = null;
            this.SanctionType = sanctionType;
            this.SanctionOutcome = sanctionOutcome;
            this.SubstitutedInPlayerId = null;
        }
    }
}
