/*
 * Immutable data-contract payload for an and-one situation: the team, the action position, an
 * optional player id and the id of the related field goal, all set once through the constructor.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    [DataContract]
    public class AndOneSituationModel
    {
        public AndOneSituationModel(TeamIdDto teamId, ActionPositionViewModel position, long? playerId, int fieldGoalId)
        {
            TeamId = teamId;
            Position = position;
            PlayerId = playerId;
            FieldGoalId = fieldGoalId;
        }

        [DataMember(Name = "teamId", IsRequired = true)]
        public TeamIdDto TeamId { get; }

        [DataMember(Name = "position", IsRequired = true)]
        public ActionPositionViewModel Position { get; }

        [DataMember(Name = "playerId", IsRequired = true)]
        public long? PlayerId { get; }

        /// <summary>
        /// Has no DataMember attribute, so data-contract serialization leaves it out and only
        /// server code holding the object can read it.
        /// </summary>
        public int FieldGoalId { get; }
    }
}
