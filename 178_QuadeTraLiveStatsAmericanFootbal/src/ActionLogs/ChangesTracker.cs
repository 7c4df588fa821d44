/*
 * Collects the game actions that were added, updated and deleted during one change, each keyed by
 * action Id. It also holds the fixture, correlation id and time the change belongs to, plus a
 * one-way flag that marks a sandbox update. The Add methods return the tracker so calls can be
 * chained, and the Get methods return arrays of the gathered actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public class ChangesTracker
    {
        /// <summary>
        /// Each dictionary keeps one entry per Id, so adding the same Id again replaces the stored
        /// instance with the newer one.
        /// </summary>
        private Dictionary<Guid, GameAction> addedActions = new Dictionary<Guid, GameAction>();
        private Dictionary<Guid, GameAction> updatedActions = new Dictionary<Guid, GameAction>();
        private Dictionary<Guid, GameAction> deletedActions = new Dictionary<Guid, GameAction>();

        public ChangesTracker(string fixtureId,
            Guid correlationId,
            DateTime timeActualUtc)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            TimeActualUtc = timeActualUtc;
        }

        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public DateTime TimeActualUtc { get; }
        /// <summary>
        /// Only SetSandboxUpdated changes this, and only from false to true; nothing here resets
        /// it.
        /// </summary>
        public bool SandboxUpdated { get; private set; }

        public ChangesTracker AddNewActions(params GameAction[] gameActions)
        {
            foreach (var newAction in gameActions) this.addedActions[newAction.Id] = newAction;

            return this;
        }

        public ChangesTracker AddUpdatedActions(params GameAction[] gameActions)
        {
            foreach (var changedAction in gameActions) this.updatedActions[changedAction.Id] = changedAction;

            return this;
        }

        public ChangesTracker AddDeletedActions(params GameAction[] gameActions)
        {
            foreach (var removedAction in gameActions) this.deletedActions[removedAction.Id] = removedAction;

            return this;
        }

        public void SetSandboxUpdated()
        {
            SandboxUpdated = true;
        }

        public GameAction[] GetAddedActions()
        {
            return this.addedActions.Values.ToArray();
        }

        public GameAction[] GetDeletedActions()
        {
            return this.deletedActions.Values.ToArray();
        }

        /// <summary>
        /// Also drops ids found among the added actions, so an action that was both added and
        /// updated appears only in GetAddedActions. For example, with added {A}, updated {A, B, D}
        /// and deleted {B, C}, only D is returned. When nothing is left, the shared empty array is
        /// returned.
        /// </summary>
        public GameAction[] GetUpdatedActions()
        {
            if (this.updatedActions.Count == 0) return Array.Empty<GameAction>();
            //Remove any actions which have been deleted
            var deletedActionIds = this.addedActions.Keys.Union(this.deletedActions.Keys).ToArray();
            var updatedActionDeltas = this.updatedActions.Keys
                .Except(deletedActionIds)
                .Select(x => this.updatedActions[x])
                .ToArray();

            return updatedActionDeltas.Length == 0 ? Array.Empty<GameAction>() : updatedActionDeltas;
        }
    }
}
