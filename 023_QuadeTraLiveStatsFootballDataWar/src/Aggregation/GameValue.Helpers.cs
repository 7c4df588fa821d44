/*
 * Helpers for the partial GameValue aggregate that turn aggregator state into live-stream
 * data-contract values. Team numbers and period details are resolved to an attack side through the
 * phase aggregator, and that side, with a location and team, is passed to the danger-zone
 * calculator to classify an action area. Other helpers convert temperatures to Celsius, set the
 * trading "possible" flag on action messages, reassign goalkeepers on save messages, map the
 * current phase and log capture-status messages. They share instance state such as FixtureId, the
 * aggregators and the game's action message store.
 */
using System;
using System.Linq;
using DataContracts = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.PitchState;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Translators;
using Location = QuadeTra.LiveStats.Football.Domain.Events.Location;
using QuadeTra.Logging;
using Phase = QuadeTra.LiveStats.Football.Aggregators.Phase;
using Setup = QuadeTra.LiveStats.Football.Domain.Events.Setup;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    public sealed partial class GameValue : AggregatedValueBase
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<GameValue>();

        /// <summary>
        /// Builds a Phase from the period number and type and asks the phase aggregator for both
        /// teams' attack directions in it. A null team number, or any number other than 1 or 2,
        /// yields Side.None.
        /// </summary>
        private DataContracts.Side GetTeamSide(int? teamNumber, int periodNumber, DataContracts.PeriodType periodType)
        {
            if (teamNumber == null)
            {
                return DataContracts.Side.None;
            }

            var phase = new Phase(periodNumber, EventTranslator.Translate(periodType));

            var teamsAttackDirections = _phaseAggregator.GetAttackDirectionsInPhase(FixtureId, phase);

            switch (teamNumber)
            {
                case 1:
                    return EventTranslator.Translate(teamsAttackDirections.TeamOneValue);
                case 2:
                    return EventTranslator.Translate(teamsAttackDirections.TeamTwoValue);
                default:
                    return DataContracts.Side.None;
            }
        }

        private DataContracts.ActionArea GetActionArea(int? teamId, Location location)
        {
            return GetActionArea(EventTranslator.Translate(teamId), location);
        }

        private DataContracts.ActionArea GetActionArea(Domain.Events.TeamId teamId, Location location)
        {
            var side = GetTeamSide(teamId);

            return EventTranslator.Translate(_dangerZoneCalculator.GetDangerZone(Aggregators.Translators.EventTranslator.Translate(location), teamId, EventTranslator.Translate(side)));
        }

        /// <summary>
        /// Unlike the TeamId overload, the side is resolved for the given period rather than
        /// through the one-argument GetTeamSide, so an action can be classified against the
        /// direction its team attacked in that period.
        /// </summary>
        private DataContracts.ActionArea GetActionArea(int? teamId, int periodNumber, DataContracts.PeriodType periodType, Location location)
        {
            var side = GetTeamSide(teamId, periodNumber, periodType);

            return EventTranslator.Translate(_dangerZoneCalculator.GetDangerZone(Aggregators.Translators.EventTranslator.Translate(location), EventTranslator.Translate(teamId), EventTranslator.Translate(side)));
        }

        private DataContracts.ActionArea GetOffensiveActionArea(TeamId teamId)
        {
            var side = GetTeamSide(teamId);

            return EventTranslator.Translate(_dangerZoneCalculator.GetOffensiveDangerZone(teamId, EventTranslator.Translate(side)));
        }

        private static int? GetTemperatureInCelsius(int? temperature, Setup.Models.TemperatureUnit temperatureUnit)
        {
            if (temperature == null)
            {
                return null;
            }

            // Any unit other than Celsius is converted as Fahrenheit and rounded, e.g. 50 gives
            // 10.0 and becomes 10, and 77 gives 25.
            return temperatureUnit != Setup.Models.TemperatureUnit.Celsius ? (int)Math.Round(ConvertFahrenheitToCelsius(temperature.Value)) : temperature;
        }

        private static double ConvertFahrenheitToCelsius(int temperatureInFahrenheit)
        {
            // The subtraction and multiplication are integer arithmetic and only the division is
            // floating point, so 33 gives 5 / 9d ≈ 0.556 rather than 0.
            return (temperatureInFahrenheit - 32) * 5 / 9d;
        }

        private void SetDefaultPossibleFlag(DataContracts.ActionMessage message)
        {
            // When trading is disabled, IsPossible is left as it already was.
            if (_isTradingEnabled)
            {
                message.IsPossible = true;
            }
        }

        private void SetDefaultPossibleFlagForPenalty(DataContracts.ActionMessage message, PenaltyOutcome outcome)
        {
            if (_isTradingEnabled)
            {
                // A penalty is flagged possible only when its outcome is a goal.
                message.IsPossible = outcome == PenaltyOutcome.Goal;
            }
        }

        /// <summary>
        /// Selects Save and ShootoutSave messages, all of them when messageId is null or those
        /// returned for the given message otherwise, and sets or clears each message's goalkeeper
        /// from the current action log.
        /// </summary>
        private void RecalculateGoalKeeperStatistics(int? messageId, DateTime editTimeUtc)
        {
            // Leaves messages whose player already matches untouched, so only real changes are
            // written and logged as edits.
            void EditPlayer(DataContracts.ActionMessage message, int? playerId)
            {
                if (message.PlayerId == playerId)
                {
                    return;
                }

                message.PlayerId = playerId;

                LogEditedMessage(message, editTimeUtc);
            }

            var messages = messageId == null
                               ? _gameActionMessages.GetActions(DataContracts.ActionType.Save, DataContracts.ActionType.ShootoutSave)
                               : _gameActionMessages.GetActionsFromActionMessage(messageId.Value, DataContracts.ActionType.Save, DataContracts.ActionType.ShootoutSave);

            foreach (var message in messages)
            {
                // The domain id, including the parent chain, is the key for the action log lookup;
                // actions that are missing or are not ICanBeSaved are skipped.
                var eventId = _gameActionMessages.GetDomainIdIncludingParentChain(message);

                var action = _actionLogAggregator.GetAction(FixtureId, eventId) as ICanBeSaved;

                if (action == null)
                {
                    continue;
                }

                // The save is credited to the goalkeeper active for the message's team at that
                // event only when the action was saved and is not a shot saved by the team; every
                // other case clears the player.
                if (action.WasSaved && action is not Shot { IsTeamSave: true })
                {
                    var playerId = _playersOnPitchCalculator.GetActiveGoalKeeper(FixtureId, EventTranslator.Translate(message.TeamNumber), eventId);

                    EditPlayer(message, playerId);
                }
                else
                {
                    EditPlayer(message, null);
                }
            }
        }

        private DataContracts.Phase GetCurrentPhase()
        {
            var phase = _phaseAggregator.GetCurrentPeriod(FixtureId).Id;
            // Phase types outside Regular, ExtraTime and Shootout throw
            // ArgumentOutOfRangeException.
            var phaseType = phase.Type switch
            {
                PhaseType.Regular => DataContracts.PeriodType.Regular,
                PhaseType.ExtraTime => DataContracts.PeriodType.ExtraTime,
                PhaseType.Shootout => DataContracts.PeriodType.PenaltyShootOut,
                _ => throw new ArgumentOutOfRangeException()
            };

            return new DataContracts.Phase(phase.Number, phaseType);
        }

        private void LogCaptureStatus(DataContracts.ActionSubtype captureStatus, StatsTypes statsTypes, DataContracts.GameTime gameTime, DateTime utcEventTime)
        {
            var message = Extensions.CreateMessage(DataContracts.ActionType.CaptureStatus, captureStatus, gameTime, utcEventTime);
            // Each translated stats type becomes one qualifier on the capture-status message
            // before it is logged as created.
            message.Qualifiers = EventTranslator.Translate(statsTypes).Select(q => new DataContracts.Qualifier(q)).ToList();

            LogCreatedMessage(message);
        }
    }
}
