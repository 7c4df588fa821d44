using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging
{
    /// <summary>
    /// An action used to mark the ending of a game-set.
    /// It would start a game-set confirmation workflow that requires confirmation of scorers and all 3 officials.
    /// </summary>
    public class EndGamesetAction : GameAction
    {
        public override ActionType Type => ActionType.EndGameset;

        [DataMember(Name="gamesetEndTime")]
        public DateTime GamesetEndTime { get; set; }

        [DataMember(Name="isRegularEnd")]
        public bool IsRegularEnd { get; set; }

        /// <summary>
        /// Null until the confirmation workflow completes. GamesetEndTime is set when the set
        /// itself ends.
        /// </summary>
        [DataMember(Name="gamesetConfirmEndTime")]
        public DateTime? GamesetConfirmEndTime { get; set; }

        /// <summary>
        /// The arguments come as (id, time, set) here but as (id, set, time) on the base
        /// constructor. Check call sites if you reorder them.
        /// </summary>
        public EndGamesetAction(Guid id, DateTime time, int gamesetNumber) : base(id, gamesetNumber, time)
        {
        }
    }
}
