/*
 * Converts medical-assistance game actions into live-stream MedicalAssistance actions and keeps
 * the state needed to delete them later. For medical timeouts, once the injured players are
 * confirmed, one action is logged per injured player and grouped under a single live-stream id
 * mapped from the game action. When the workflow finishes, the injuries are also passed on to the
 * substitution handler. Recovery interruptions are handled only once finished, and produce one
 * action through the shared get-or-add path. Two dictionaries record the type behind each
 * live-stream id and the per-player actions of each timeout, so Delete can choose the right
 * removal path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions
{
    public class MedicalAssistanceHandler : GameActionHandler
    {
        /// <summary>
        /// Only ids produced by Handle appear here, and Delete ignores any id missing from this
        /// map.
        /// </summary>
        private readonly Dictionary<Guid, MedicalAssistanceType> _liveStreamActionIdAndTypeMap;

        /// <summary>
        /// Keyed by the timeout's grouping live-stream id, each list holds one container per
        /// injured player whose action has been logged.
        /// </summary>
        private readonly Dictionary<Guid, List<SubstitutionLiveStreamContainer>> _medicalAssistanceActionMessages;
        private readonly ISharedActionAggregator _sharedActionAggregator;
        private readonly SubstitutionHandler _substitutionHandler;

        public MedicalAssistanceHandler(LiveStreamContext context,
            ISharedActionAggregator sharedActionAggregator,
            SubstitutionHandler substitutionHandler)
            : base(context)
        {
            _sharedActionAggregator = sharedActionAggregator;
            _substitutionHandler = substitutionHandler;
            _medicalAssistanceActionMessages = new Dictionary<Guid, List<SubstitutionLiveStreamContainer>>();
            _liveStreamActionIdAndTypeMap = new Dictionary<Guid, MedicalAssistanceType>();
        }

        public override void Handle(IGameAction gameAction, DateTime timeActual)
        {
            var medicalAssistanceAction = (MedicalAssistanceAction) gameAction;

            // An action with no type produces nothing and is not recorded.
            if (medicalAssistanceAction.MedicalAssistanceType == null)
            {
                return;
            }

            if (medicalAssistanceAction.MedicalAssistanceType == MedicalAssistanceType.MedicalTimeout)
            {
                var medicalTimeout = (MedicalTimeoutAction) medicalAssistanceAction;

                // Confirmation and workflow completion are checked independently, so the same
                // timeout can be handled several times: first to log players, later to pass on
                // substitutions.
                if (medicalTimeout.AreInjuredPlayersConfirmed)
                {
                    var liveStreamActionId = HandleMedicalTimeout(medicalTimeout, timeActual);

                    _liveStreamActionIdAndTypeMap[liveStreamActionId] = MedicalAssistanceType.MedicalTimeout;
                }

                if (gameAction.IsWorkflowFinished)
                {
                    // The substitution handler receives the full injury list whether or not
                    // players were confirmed during this call.
                    _substitutionHandler.HandleSubstitution(gameAction, medicalTimeout.Injuries, timeActual);
                }
            }
            else
            {
                if (!gameAction.IsWorkflowFinished)
                {
                    return;
                }

                var liveStreamActionId = HandleRecoveryInterruption(
                    (RecoveryInterruptionAction) medicalAssistanceAction,
                    timeActual);

                _liveStreamActionIdAndTypeMap[liveStreamActionId] = MedicalAssistanceType.RecoveryInterruption;
            }
        }

        private Guid HandleMedicalTimeout(MedicalTimeoutAction medicalTimeout, DateTime timeActual)
        {
            // On first sight of a game action id a new Guid is stored, so later handling of the
            // same timeout reuses the same group. No action is logged under this grouping id
            // itself, and each player's action gets its own fresh Guid.
            var liveStreamActionId = LiveStreamActionIdMap.GetOrAdd(medicalTimeout.Id, _ => Guid.NewGuid());

            var medicalAssistanceLiveEvents = GetOrCreateMedicalAssistanceLiveStreamActions(liveStreamActionId);

            foreach (var substitutionItem in medicalTimeout.Injuries)
            {
                // Deduplication is by PlayerOutId: if a first pass logged injuries for players A
                // and B and a later pass lists A, B and C, only C gets a new action.
                if (medicalAssistanceLiveEvents.Any(x => x.PlayerOutId == substitutionItem.PlayerOutId))
                {
                    continue;
                }

                var result = _sharedActionAggregator.GetSharedValue(Context.FixtureId);
                var action = CreateBaseLiveStreamAction(
                    Guid.NewGuid(),
                    ActionType.MedicalAssistance, timeActual);

                action.ActionSubtype = ActionSubtype.PlayerMedicalAssistance;
                action.PeriodNumber = medicalTimeout.GamesetNumber;
                action.GamesetClock = medicalTimeout.GamesetClock;
                action.TeamNumber = MapTeamNumber(substitutionItem.TeamId);
                action.Pno = result.Setup.GetPlayerPnoById(substitutionItem.PlayerOutId);

                // Add is used instead of Update because the Guid is new, so a message is always
                // emitted for a newly listed player.
                LiveStreamActionLog.Add(action);
                AddActionMessage(action);

                medicalAssistanceLiveEvents.Add(new SubstitutionLiveStreamContainer(substitutionItem.PlayerOutId,
                    default, action));
            }

            return liveStreamActionId;
        }

        private Guid HandleRecoveryInterruption(RecoveryInterruptionAction recoveryInterruption, DateTime timeActual)
        {
            // Unlike timeouts, the recovery action is keyed directly to the game action, and its
            // Id is what Delete later receives.
            var action = GetOrAddLiveStreamAction(recoveryInterruption, ActionType.MedicalAssistance, timeActual);

            var result = _sharedActionAggregator.GetSharedValue(Context.FixtureId);
            action.ActionSubtype = ActionSubtype.PlayerMedicalAssistance;
            action.PeriodNumber = recoveryInterruption.GamesetNumber;
            action.GamesetClock = recoveryInterruption.GamesetClock;
            action.TeamNumber = MapTeamNumber(recoveryInterruption.Player.TeamId);
            action.Pno = result.Setup.GetPlayerPnoById(recoveryInterruption.Player.PlayerId);

            // A message goes out only when the log reports a change, so repeat handling of an
            // unchanged interruption stays silent.
            if (LiveStreamActionLog.Update(action))
            {
                AddActionMessage(action);
            }

            return action.Id;
        }

        /// <summary>
        /// Creates the list on first request and stores it, so items the caller adds are kept in
        /// the dictionary without a second write.
        /// </summary>
        private List<SubstitutionLiveStreamContainer> GetOrCreateMedicalAssistanceLiveStreamActions(Guid gameActionId)
        {
            if (_medicalAssistanceActionMessages.TryGetValue(gameActionId,
                out var medicalAssistanceActions))
            {
                return medicalAssistanceActions;
            }

            medicalAssistanceActions = new List<SubstitutionLiveStreamContainer>();
            _medicalAssistanceActionMessages.Add(gameActionId, medicalAssistanceActions);

            return medicalAssistanceActions;
        }

        public override void Delete(Guid liveStreamId, DateTime timeActual)
        {
            if (!_liveStreamActionIdAndTypeMap.TryGetValue(liveStreamId, out var type))
            {
                return;
            }

            if (type == MedicalAssistanceType.MedicalTimeout)
            {
                // For a timeout, each per-player action is stamped deleted and re-messaged, both
                // maps drop the id, and the substitution handler removes its part under the same
                // id.
                if (!_medicalAssistanceActionMessages.TryGetValue(liveStreamId, out var medicalEvents))
                {
                    return;
                }

                foreach (var liveStreamAction in medicalEvents)
                {
                    liveStreamAction.SubstitutionAction.TimeDeletedUtc = timeActual;
                    AddActionMessage(liveStreamAction.SubstitutionAction);
                }

                _medicalAssistanceActionMessages.Remove(liveStreamId);
                _liveStreamActionIdAndTypeMap.Remove(liveStreamId);
                _substitutionHandler.Delete(liveStreamId, timeActual);
            }
            else
            {
                // Recovery interruptions were logged through the base get-or-add path, so removal
                // is left to the base Delete after the type entry is dropped.
                _liveStreamActionIdAndTypeMap.Remove(liveStreamId);
                base.Delete(liveStreamId, timeActual);
            }
        }

        public override void Clear()
        {
            // Both local maps are emptied together with the base state, so no stale id can route a
            // later Delete.
            base.Clear();
            _medicalAssistanceActionMessages.Clear();
            _liveStreamActionIdAndTypeMap.Clear();
        }
    }
}
