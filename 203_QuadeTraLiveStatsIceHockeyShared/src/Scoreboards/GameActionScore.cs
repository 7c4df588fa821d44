using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards
{
    /// <summary>
    /// Represents a game action with score change and the score after.
    /// </summary>
    public class GameActionScore : IIdentifiable<Guid>
    {
        /// <summary>
        /// Score stays null until the owner fills it in from the running deltas.
        /// </summary>
        public GameActionScore(Guid id, Score scoreDelta, Score shotsOnGoalDelta)
        {
            Id = id;
            ScoreDelta = scoreDelta;
            ShotsOnGoalDelta = shotsOnGoalDelta;
        }

        /// <summary>
        /// The id of the game action
        /// </summary>
        public Guid Id { get;  }
        
        /// <summary>
        /// The score of the game after applying game action score change
        /// </summary>
        public Score Score { get; internal set; }

        /// <summary>
        /// The score change of the game action
        /// </summary>
        internal Score ScoreDelta { get; set; }

        /// <summary>
        /// The shots on goal change of the action, counted per team like ScoreDelta.
        /// </summary>
        internal Score ShotsOnGoalDelta { get; set; }
    }
}
