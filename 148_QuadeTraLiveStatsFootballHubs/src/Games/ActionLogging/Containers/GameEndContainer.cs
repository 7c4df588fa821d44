/*
 * Holds the game finish action together with its finish and finalize timestamps, and turns them
 * into a game end container model. The finish time is copied once from the action at construction.
 * The finalize time is set later from outside, and it alone marks the workflow as finished.
 * UpdateFinishTime lets the recorded game clock of the finish be corrected.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using ActionContainer = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.ActionContainer;
using GameEndContainerModel = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.GameEndContainer;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class GameEndContainer : GameActionContainer, IPhaseContainer
    {
        public DateTime? FinishTimeUtc { get; }
        public DateTime? FinalizeTimeUtc { get; set; }

        public override bool IsWorkflowFinished => FinalizeTimeUtc.HasValue;
        public sealed override GameTime GameTime => GameFinish?.GameTime;
        public GameFinish GameFinish { get; private set; }

        public GameEndContainer(GameFinish gameFinish)
        {
            (GameFinish = gameFinish).Container = this;
            FinishTimeUtc = gameFinish.FinishTimeUtc;
        }

        /// <summary>
        /// Builds a new GameTime instead of editing the existing one, keeping ActualTimeUtc and
        /// Phase, so code still holding the old GameTime keeps its old value. Example: 90 minutes
        /// gives 5400000 milliseconds, and the int cast drops any fractional milliseconds.
        /// </summary>
        internal void UpdateFinishTime(TimeSpan time)
        {
            var gameTime = GameFinish.GameTime;
            var newGameTime = new GameTime
            {
                ActualTimeUtc = gameTime.ActualTimeUtc,
                GameTimeMilliSeconds = (int)time.TotalMilliseconds,
                Phase = gameTime.Phase,
            };

            GameFinish.GameTime = newGameTime;
        }

        public override Models.Containers.ActionContainer ToModel()
        {
            // The model carries the timestamps and the finish game time rather than the GameFinish
            // action itself.
            var model = new GameEndContainerModel
            {
                Type = ContainerType.GameEnd,
                FinishTimeUtc = FinishTimeUtc,
                FinalizeTimeUtc = FinalizeTimeUtc,
                GameTime = GameFinish.GameTime
            };
            ToModel(model);
            return model;
        }

        public override IEnumerable<GameAction> GetActions()
        {
            if (GameFinish != null)
                yield return GameFinish;
        }

        public override void RemoveAction(GameAction action)
        {
            if (GameFinish != null && GameFinish.Id == action.Id)
            {
                GameFinish.Container = null;
                GameFinish = null;
            }
        }
    }
}
