/*
 * Pairs a game action with an optional count of players on ice, and takes its identity from the
 * wrapped action.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models
{
    public class GameActionWithParticipation : IIdentifiable<Guid>
    {
        /// <summary>
        /// Participation stays null with this constructor.
        /// </summary>
        public GameActionWithParticipation(IGameAction action)
        {
            Action = action;
        }

        public GameActionWithParticipation(IGameAction action, Participation participation) 
            : this(action)
        {
            Participation = participation;
        }

        /// <summary>
        /// Reads through to the action, so Action must be set before Id is read.
        /// </summary>
        public Guid Id => Action.Id;

        public IGameAction Action { get; internal set; }

        public Participation Participation { get; internal set; }
    }


}
