using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging
{
    /// <summary>
    /// Handles game action flags that are used for flagging later game actions
    /// </summary>
    public interface IGameActionFlagger
    {
        /// <summary>
        /// Determines if flagger is applicable for given game action
        /// </summary>
        /// <param name="action">A game action snapshot.</param>
        /// <returns><b>true</b> - if processing will be done; <b>otherwise</b> - <c>false</c>.</returns>
        bool IsApplicable(GameAction action);

        /// <summary>
        /// Updates action flags for the game action
        /// </summary>
        /// <param name="modifiedGameAction">A deep clone of modified game action.</param>
        /// <param name="metadata">Metadata for game action flaggers</param>
        /// <remarks>
        /// <b>modifiedGameAction</b> comes from <see cref="IActionGetter.GetGameActions"/>.
        /// So <b>modifiedGameAction</b> is a deep clone of a game action. Please <b>DO NOT</b> change this!
        /// </remarks>
        IEnumerable<GameAction> UpdateGameActionFlags(GameAction modifiedGameAction, FlaggerMetadata metadata);
    }

    /// <summary>
    /// Handles play flags. Usually there are some special rules that cannot be applied at the time of the action.
    /// </summary>
    public interface IPlayFlagger
    {
        /// <summary>
        /// Updates play flags for all modified game actions in the play.
        /// </summary>
        IEnumerable<GameAction> UpdatePlayFlags(Guid playId, FlaggerMetadata metadata);
    }
}
