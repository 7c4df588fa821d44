/*
 * Pairs a phase-end action with an optional later confirmation of it. The phase and end time are
 * taken from the end action when the container is built, and they are kept even if that action is
 * removed. ConfirmTimeUtc is set by AddPhaseConfirm and cleared when the confirmation is removed,
 * and the workflow is finished only while it has a value. UpdateEndTime rewrites the game clock on
 * both actions at once.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using Models = QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class PhaseEndContainer : GameActionContainer, IPhaseContainer
    {
        public PhaseEnd End { get; private set; }
        public PhaseConfirm Confirm { get; private set; }
        public DateTime? EndTimeUtc { get; }
        public DateTime? ConfirmTimeUtc { get; set; }
        public Models.Phases.Phase Phase { get; }

        public sealed override Models.Clocks.GameTime GameTime => End?.GameTime;
        public override bool IsWorkflowFinished => this.ConfirmTimeUtc.HasValue;

        internal PhaseEndContainer(PhaseEnd phaseEnd)
        {
            this.End = phaseEnd;
            phaseEnd.Container = this;
            this.Phase = phaseEnd.GameTime.Phase;
            this.EndTimeUtc = phaseEnd.GameTime.ActualTimeUtc;
        }

        /// <summary>
        /// Builds a new GameTime that keeps the actual time and phase but takes the given clock
        /// value; for example, 45 minutes becomes 2,700,000 milliseconds. The same instance is also
        /// assigned to the confirmation if there is one.
        /// </summary>
        internal void UpdateEndTime(TimeSpan time)
        {
            var endGameTime = End.GameTime;
            var updatedGameTime = new Models.Clocks.GameTime
            {
                ActualTimeUtc = endGameTime.ActualTimeUtc,
                GameTimeMilliSeconds = (int)time.TotalMilliseconds,
                Phase = endGameTime.Phase
            };
            End.GameTime = updatedGameTime;
            if (Confirm != null)
                Confirm.GameTime = updatedGameTime;
        }

        public void AddPhaseConfirm(PhaseConfirm phaseConfirm)
        {
            this.Confirm = phaseConfirm;
            phaseConfirm.Container = this;
            this.ConfirmTimeUtc = phaseConfirm.GameTime.ActualTimeUtc;
        }
        public override IEnumerable<GameAction> GetActions()
        {
            if (this.End != null)
                yield return this.End;

            if (this.Confirm != null)
                yield return this.Confirm;
        }

        public override void RemoveAction(GameAction action)
        {
            if (this.End != null && this.End.Id == action.Id)
            {
                this.End.Container = null;
                this.End = null;
            }
            // Checked separately from End, so removing the confirmation clears its time and
            // reopens the workflow while End stays.
            if (this.Confirm != null && this.Confirm.Id == action.Id)
            {
                this.Confirm.Container = null;
                this.Confirm = null;
                this.ConfirmTimeUtc = null;
            }
        }

        public override Models.Containers.ActionContainer ToModel()
        {
	    var model = new Models.Containers.PhaseEndContainer
	    {
		Type = Models.Containers.ContainerType.PhaseEnd,
		Phase = this.Phase,
		End = this.End,
		Confirm = this.Confirm,
		EndTimeUtc = this.EndTimeUtc,
		ConfirmTimeUtc = this.ConfirmTimeUtc
	    };
            base.ToModel(model);
            return model;
        }
    }
}
