/*
 * Immutable data contract that pairs a team, an action position and an optional player id with a
 * field goal id, all fixed by the constructor.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    using System.Runtime.Serialization;

    using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
    using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;

    [DataContract]
    public class AndOneSituationModel
    {
        public AndOneSituationModel(
            TeamIdDto teamId,
            ActionPositionViewModel position,
            int? playerId,
            int fieldGoalId)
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
        public int? PlayerId { get; }

        /// <summary>
        /// This property has no DataMember attribute, so the data contract serializer leaves it
        /// out; only the team, position and player id are written.
        /// </summary>
        public int FieldGoalId { get; }
    }
}
