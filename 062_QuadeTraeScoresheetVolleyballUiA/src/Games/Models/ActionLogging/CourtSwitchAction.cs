using System;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging
{
    /// <summary>
    /// An action entered when a manual court switch takes place; i.e. other than after even points in a game-set.  
    /// </summary>
    public sealed class CourtSwitchAction: GameAction
    {
        /// <summary>
        /// Carries no data of its own. Its set number and place in the log are all it records.
        /// </summary>
        public override ActionType Type => ActionType.CourtSwitch;

        public CourtSwitchAction(Guid id, int gamesetNumber, DateTime time) : base(id, gamesetNumber, time)
        {
        }
    }
}
