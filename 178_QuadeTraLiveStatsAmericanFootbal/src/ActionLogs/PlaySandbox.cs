/*
 * Stages a play that is being inserted or replaced. A start call records the operation type, the
 * target ids and the anchor action, and clears earlier state. Actions are then gathered in
 * Actions, and the built play is attached with SetPlay. Finishing or cancelling resets every field
 * through Clear. The event-argument classes carry the staged play and its actions, or the id of a
 * cancelled sandbox play.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public class PlaySandbox
    {
        /// <summary>
        /// The list instance is never replaced; the start and clear calls only empty it.
        /// </summary>
        public KeyedList<Guid, PlayGameAction> Actions { get; } = new KeyedList<Guid, PlayGameAction>();

        public PlaySandboxOperationType OperationType { get; private set; }

        public Guid? ReplacedPlayId { get; private set; }
        public Guid? NewPlayId { get; private set; }
        public Guid? AfterActionId { get; private set; }
        /// <summary>
        /// Unlike the other ids, AfterPlayId and DriveId have public setters and can change during
        /// an operation.
        /// </summary>
        public Guid? AfterPlayId { get; set; }
        public Guid? DriveId { get; set; }
        public Play NewPlay { get; private set; }

        public PlayGameAction[] GetActions()
        {
            return Actions.ToArray();
        }

        /// <summary>
        /// Records the play being replaced and wipes any staged play and actions left from an
        /// earlier operation. Actions added before this call are lost, so call it first.
        /// </summary>
        public void StartPlayReplacement(Guid originalPlayId,
            Guid newPlayId,
            Guid driveId,
            Guid? afterPlayId,
            Guid afterActionId)
        {
            this.OperationType = PlaySandboxOperationType.Replacement;
            this.ReplacedPlayId = originalPlayId;
            this.NewPlayId = newPlayId;
            this.DriveId = driveId;
            this.AfterPlayId = afterPlayId;
            this.AfterActionId = afterActionId;
            this.NewPlay = null;
            Actions.Clear();
        }

        /// <summary>
        /// Same as starting a replacement, except ReplacedPlayId is cleared, so an id left from an
        /// earlier replacement does not carry into an insertion.
        /// </summary>
        public void StartPlayInsertion(Guid newPlayId, Guid driveId, Guid? afterPlayId, Guid afterActionId)
        {
            this.OperationType = PlaySandboxOperationType.Insertion;
            this.ReplacedPlayId = null;
            this.NewPlayId = newPlayId;
            this.AfterActionId = afterActionId;
            this.AfterPlayId = afterPlayId;
            this.DriveId = driveId;
            this.NewPlay = null;
            Actions.Clear();
        }

        /// <summary>
        /// Overwrites NewPlayId with the play's own Id, so the id given to the start call is lost
        /// if the two differ.
        /// </summary>
        public void SetPlay(Play newPlay)
        {
            this.NewPlayId = newPlay.Id;
            this.NewPlay = newPlay;
        }

        /// <summary>
        /// Finish and cancel behave the same here: both call Clear, so the staged actions are
        /// dropped either way.
        /// </summary>
        public void FinishOperation()
        {
            Clear();
        }

        public void CancelOperation()
        {
            Clear();
        }

        /// <summary>
        /// Clears only the replaced id; OperationType stays Replacement, which leaves a replacement
        /// with a null ReplacedPlayId.
        /// </summary>
        public void ClearReplacementPlay()
        {
            this.ReplacedPlayId = null;
        }

        public void Clear()
        {
            this.OperationType = PlaySandboxOperationType.None;
            this.ReplacedPlayId = null;
            this.NewPlayId = null;
            this.NewPlay = null;
            this.AfterPlayId = null;
            this.AfterActionId = null;
            this.DriveId = null;
            Actions.Clear();
        }
    }

    public class PlaySandboxChangedEventArgs
    {
        public PlaySandboxChangedEventArgs(string fixtureId,
            Guid correlationId,
            DateTime timeActualUtc,
            PlaySandboxOperationType operationType,
            Guid? replacedPlayId,
            Play play,
            PlayGameAction[] playActions)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            TimeActualUtc = timeActualUtc;
            OperationType = operationType;
            ReplacedPlayId = replacedPlayId;
            Play = play;
            GameActions = playActions;
        }

        public string FixtureId { get; }
        public Guid CorrelationId { get; }

        public PlaySandboxOperationType OperationType { get; }
        public Guid? ReplacedPlayId { get; }
        public Play Play { get; }
        public DateTime TimeActualUtc { get; }
        public PlayGameAction[] GameActions { get; }
    }

    public class PlaySandboxOperationCancelledEventArgs
    {
        public PlaySandboxOperationCancelledEventArgs(string fixtureId,
            Guid correlationId,
            DateTime timeActual,
            Guid sandboxPlayId)
        {
            // Every argument goes through Guard.ArgumentNotDefault before any property is
            // assigned, and the timeActual parameter is stored in TimeActualUtc.
            Guard.ArgumentNotDefault(fixtureId, nameof(fixtureId));
            Guard.ArgumentNotDefault(correlationId, nameof(correlationId));
            Guard.ArgumentNotDefault(timeActual, nameof(timeActual));
            Guard.ArgumentNotDefault(sandboxPlayId, nameof(sandboxPlayId));

            FixtureId = fixtureId;
            CorrelationId = correlationId;
            TimeActualUtc = timeActual;
            SandboxPlayId = sandboxPlayId;
        }

        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public Guid SandboxPlayId { get; }
        public DateTime TimeActualUtc { get; }
    }
}
