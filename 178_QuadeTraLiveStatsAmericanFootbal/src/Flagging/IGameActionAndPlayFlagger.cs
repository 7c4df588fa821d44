using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using PenaltiesAction = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions.PenaltiesAction;
using Penalty = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions.Penalty;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging
{
    /// <summary>
    /// Get list of game actions returned after flagging the game action.
    /// </summary>
    public interface IGameActionAndPlayFlagger
    {
        /// <summary>
        /// Run the flaggers for all game actions in the play and return list of flagged actions for the play.
        /// </summary>        
        [Pure]
        IReadOnlyCollection<GameAction> UpdatePlayFlags(Guid playId, FlaggerMetadata metadata);

        /// <summary>
        /// Run the flaggers for all game actions that post the flagged game action has been updated.
        /// Returned list also contains flagged game action.
        /// List does not contain other game actions if there are no changes to flags.
        /// </summary>
        [Pure]
        IReadOnlyCollection<GameAction> UpdateGameActionFlags(GameAction gameAction, FlaggerMetadata metadata);
    }
}
