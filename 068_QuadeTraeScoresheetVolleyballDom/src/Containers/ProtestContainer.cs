/*
 * Records which team raised a protest and how it ended. Both properties are nullable and stay null
 * after the parameterless constructor, while the two-argument constructor always sets both.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers
{
    [DataContract]
    public class ProtestContainer
    {
        [DataMember(Name = "protestCallerTeamId")]
        public TeamId? ProtestCallerTeamId { get; set; }

        [DataMember(Name = "protestOutcome")]
        public ProtestOutcome? ProtestOutcome { get; set; }

        public ProtestContainer()
        {
        }

        public ProtestContainer(TeamId protestCallerTeamId, ProtestOutcome protestOutcome)
        {
            this.ProtestCallerTeamId = protestCallerTeamId;
            this.ProtestOutcome = protestOutcome;
        }
    }
}
