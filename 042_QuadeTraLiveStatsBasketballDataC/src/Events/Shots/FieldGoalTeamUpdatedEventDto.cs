/*
 * Changes which team a field goal belongs to, naming the shot through the base constructor's game
 * action id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots
{
    [DataContract]
    public sealed class FieldGoalTeamUpdatedEventDto : GameActionEventDto
    {
        [DataMember(Name = "teamId")]
        public TeamIdDto TeamId { get; set; }

        /// <summary>
        /// Leaves TeamId at its default until it is set.
        /// </summary>
        public FieldGoalTeamUpdatedEventDto()
        {
        }

        public FieldGoalTeamUpdatedEventDto(
            string fixtureId,
            int gameActionId,
            TeamIdDto teamId) : 
            base(fixtureId, gameActionId)
        {
            TeamId = teamId;
        }
    }
}
