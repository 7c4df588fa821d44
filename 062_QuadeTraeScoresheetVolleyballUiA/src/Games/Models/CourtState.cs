/*
 * Data contract for one snapshot of the court: two per-team states, which team is serving, and
 * which team is on the left. The serialized keys are camelCase.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models
{
    [DataContract]
    public class CourtState
    {
        [DataMember(Name = "servingTeam")]
        public TeamId? ServingTeam { get; set; }

        [DataMember(Name = "teamOneState")]
        public TeamState TeamOneState { get; set; }

        [DataMember(Name = "teamTwoState")]
        public TeamState TeamTwoState { get; set; }

        [DataMember(Name = "teamOnLeft")]
        public TeamId TeamOnLeft { get; set; }

        /// <summary>
        /// Both team states are created here, so a new CourtState never has null team states.
        /// ServingTeam stays null and TeamOnLeft keeps its enum default until they are assigned.
        /// </summary>
        public CourtState()
        {
            TeamOneState = new TeamState();
            TeamTwoState = new TeamState();
        }
    }
}
