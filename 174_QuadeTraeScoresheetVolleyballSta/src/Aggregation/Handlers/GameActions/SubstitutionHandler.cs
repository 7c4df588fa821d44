/*
 * Turns finished substitution game actions into live stream substitution actions, one per
 * outgoing/incoming player pair, and keeps them in step as the game action is edited. Each game
 * action id maps to a stable live stream Guid, which keys the list of pairs already emitted for
 * it. On each call, tracked pairs missing from the new item list are retracted first, and then
 * every untracked pair is emitted. Repeated calls with the same items therefore send nothing new.
 * Delete retracts all pairs under one id, and Clear drops all tracking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions
{
    public class SubstitutionHandler : GameActionHandler
    {
        private readonly ISharedActionAggregator _sharedActionAggregator;
        /// <summary>
        /// Keyed by live stream Guid, this holds the pairs already emitted and the action sent for
        /// each, which later calls diff against the new item list.
        /// </summary>
        private readonly Dictionary<Guid, List<SubstitutionLiveStreamContainer>> _substitutionActionMessages;

        public SubstitutionHandler(LiveStreamContext context, ISharedActionAggregator sharedActionAggregator) : base(context)
        {
            _sharedActionAggregator = sharedActionAggregator;

            _substitutionActionMessages = new Dictionary<Guid, List<SubstitutionLiveStreamContainer>>();
        }

        public override void Handle(IGameAction gameAction, DateTime timeActual)
        {
            // Substitutions still in their workflow are ignored, so nothing is emitted until the
            // action is finished.
            if (!gameAction.IsWorkflowFinished)
            {
                return;
            }

            SubstitutionAction actionDetails = (SubstitutionAction)gameAction;
            HandleSubstitution(gameAction, actionDetails.Substitutions, timeActual);
        }

        public void HandleSubstitution(IGameAction gameAction, List<SubstitutionItem> substitutionItems, DateTime timeActual)
        {
            // GetOrAdd keeps the same Guid across edits of one game action, so the list below is
            // found again on every update and by Delete.
            Guid liveStreamId = LiveStreamActionIdMap.GetOrAdd(gameAction.Id, _ => Guid.NewGuid());
            List<SubstitutionLiveStreamContainer> liveStreamActions = GetOrCreateSubstitutionLiveStreamActions(liveStreamId);

            // Retractions run before additions, so the deletion of an old pair is sent ahead of
            // its replacement. Example: with 5→9 tracked and the items now 5→8, 5→9 is deleted and
            // then 5→8 is emitted.
            DeleteRemovedSubstitutions(substitutionItems, liveStreamActions, timeActual);
            HandleSubstitutionItems(gameAction, substitutionItems, liveStreamActions, timeActual);
        }

        private void HandleSubstitutionItems(IGameAction action, List<SubstitutionItem> substitutionItems,
            List<SubstitutionLiveStreamContainer> liveStreamActions, DateTime timeActual)
        {
            ISharedActionValue sharedValue = _sharedActionAggregator.GetSharedValue(Context.FixtureId);

            foreach (SubstitutionItem substitutionItem in substitutionItems)
            {
                // Matching uses the player pair only. New containers are appended to this same
                // list, so a pair repeated within one call is emitted once.
                bool isProcessed = liveStreamActions.Any(x =>
                    x.PlayerOutId == substitutionItem.PlayerOutId && x.PlayerInId == substitutionItem.PlayerInId);

                if (isProcessed) continue;

                // Items with no incoming player are neither emitted nor tracked.
                if (substitutionItem.PlayerInId != null)
                {
                    // Each pair gets its own new Guid, distinct from the game action's live stream
                    // id.
                    LiveStreamAction actionMessage = CreateBaseLiveStreamAction(Guid.NewGuid(), ActionType.Substitution, timeActual);
                    actionMessage.ActionSubtype = ActionSubtype.None;
                    actionMessage.PeriodNumber = action.GamesetNumber;
                    actionMessage.GamesetClock = action.GamesetClock;
                    actionMessage.TeamNumber = MapTeamNumber(substitutionItem.TeamId);
                    actionMessage.Qualifiers = GetQualifiers(substitutionItem, sharedValue);

                    LiveStreamActionLog.Add(actionMessage);
                    AddActionMessage(actionMessage);
                    liveStreamActions.Add(new SubstitutionLiveStreamContainer(
                        substitutionItem.PlayerOutId, substitutionItem.PlayerInId.Value, actionMessage));
                }
            }
        }

        private void DeleteRemovedSubstitutions(List<SubstitutionItem> substitutionItems,
            List<SubstitutionLiveStreamContainer> liveStreamActions, DateTime timeActual)
        {
            // A container whose pair no longer appears in the items is marked deleted at
            // timeActual and sent again so the deletion reaches the stream. It is then removed
            // from tracking, while matching containers stay untouched.
            liveStreamActions.RemoveAll(action =>
            {
                bool isExists = substitutionItems.Any(x => x.PlayerOutId == action.PlayerOutId
                                                           && x.PlayerInId == action.PlayerInId);

                if (isExists) return false;

                action.SubstitutionAction.TimeDeletedUtc = timeActual;
                AddActionMessage(action.SubstitutionAction);

                return true;
            });
        }

        private List<SubstitutionLiveStreamContainer> GetOrCreateSubstitutionLiveStreamActions(Guid gameActionId)
        {
            if (_substitutionActionMessages.TryGetValue(gameActionId, out List<SubstitutionLiveStreamContainer> liveStreamActions))
            {
                return liveStreamActions;
            }

            liveStreamActions = new List<SubstitutionLiveStreamContainer>();
            _substitutionActionMessages.Add(gameActionId, liveStreamActions);

            return liveStreamActions;
        }

        private List<Qualifier> GetQualifiers(SubstitutionItem substitutionItem, ISharedActionValue sharedValue)
        {
            // The qualifiers carry the players' pno values from the fixture setup. Nullable
            // ToString gives an empty string when a lookup returns null.
            int? playerOutPno = sharedValue.Setup.GetPlayerPnoById(substitutionItem.PlayerOutId);
            int? playerInPno = sharedValue.Setup.GetPlayerPnoById(substitutionItem.PlayerInId ?? default(int));

            Qualifier qualifierOut = new Qualifier(ActionQualifierName.Out, playerOutPno.ToString());
            Qualifier qualifierIn = new Qualifier(ActionQualifierName.In, playerInPno.ToString());

            return new List<Qualifier>
            {
                qualifierOut,
                qualifierIn
            };
        }

        public override void Delete(Guid liveStreamId, DateTime timeActual)
        {
            // Unknown ids are ignored. Otherwise every pair emitted for this game action is
            // re-sent with its deletion time before the entry is dropped.
            if (!_substitutionActionMessages.TryGetValue(liveStreamId, out List<SubstitutionLiveStreamContainer> liveStreamActions))
                return;

            foreach (SubstitutionLiveStreamContainer liveStreamAction in liveStreamActions)
            {
                liveStreamAction.SubstitutionAction.TimeDeletedUtc = timeActual;
                AddActionMessage(liveStreamAction.SubstitutionAction);
            }

            _substitutionActionMessages.Remove(liveStreamId);
        }

        public override void Clear()
        {
            // Dropping the tracked containers makes later calls treat every pair as new.
            base.Clear();
            _substitutionActionMessages.Clear();
        }
    }
}
