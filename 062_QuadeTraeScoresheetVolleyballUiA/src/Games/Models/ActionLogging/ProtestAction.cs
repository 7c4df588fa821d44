using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging
{
    /// <summary>
    /// An action that describes a captain protest, to be entered immediately after the related action.
    /// A captain may protest an error of official, or a special situation, signed by both captains.
    /// In case of special event that did not happen, referees or scorer may issue a protest. Captains may agree or disagree.
    /// In case of a special event that is ruled as unavailable, an approval of one captain is sufficient.
    /// </summary>
    public class ProtestAction : GameAction
    {
        /// <summary>
        /// A fixed discriminator that is written with every serialised protest.
        /// </summary>
        public override ActionType Type => ActionType.Protest;

        /// <summary>
        /// ID of the action that is being protested.
        /// </summary>
        [DataMember(Name="protestedActionId")]
        public Guid ProtestedActionId { get; set; }

        /// <summary>
        /// Team issuing a protest.
        /// </summary>
        [DataMember(Name="protestCallerTeamId")]
        public TeamId? ProtestCallerTeamId { get; set; }

        /// <summary>
        /// An outcome of the referees or any actions performed by the scorer.
        /// </summary>
        [DataMember(Name="protestOutcome")]
        public ProtestOutcome? ProtestOutcome { get; set; }

        /// <summary>
        /// Leaves ProtestedActionId as an empty Guid, and caller and outcome null, until they are
        /// entered.
        /// </summary>
        public ProtestAction(Guid id, int gamesetNumber, DateTime time) : base(id, gamesetNumber, time)
        {
        }
    }
}
