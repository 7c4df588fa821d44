/*
 * Builds the set of checks that mark logged game actions with warnings, choosing each one from the
 * default game ruleset's flag configuration, and runs them on request. ReFlagActions runs every
 * enabled action check from a given container onward and gathers the ids of containers whose flags
 * changed. ReFlagSubstitutions runs only the substitution check, which takes no start container.
 * Each action check is timed per fixture, and one that throws is logged and skipped so the
 * remaining checks still run. The configuration is read once, in the constructor, so later ruleset
 * changes do not alter an existing instance.
 */
using System;
using QuadeTra.Logging;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging.Flags;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Instrumentation;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging
{
    public sealed class ActionsFlagger : IActionsFlagger
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(ActionsFlagger));
        private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create(typeof(ActionsFlagger), "-");

        /// <summary>
        /// Kept apart from _flags because it is run only by ReFlagSubstitutions with a different
        /// FlagContainers signature; it stays null when that check is disabled.
        /// </summary>
        private readonly InvalidSubstitutionFlag _invalidSubstitutionFlag;
        /// <summary>
        /// Filled in the constructor's order, which is also the order ReFlagActions runs the checks
        /// and adds ids to the shared set.
        /// </summary>
        private readonly List<IFlag> _flags = new List<IFlag>();

        public ActionsFlagger(IGameRulesetProvider gameRulesetProvider, PlayersOnCourtReadModelAggregator playersOnCourtReadModelAggregator)
        {
            // Only the default ruleset is consulted, so every match served by this instance uses
            // the same enabled checks.
            var flagConfiguration = gameRulesetProvider.GetDefaultGameRuleset().Flag;

            if (flagConfiguration.AheadOfPreviousGameActionFlagEnabled) _flags.Add(new AheadOfPreviousGameActionFlag());
            if (flagConfiguration.EjectedPlayerFlagEnabled) _flags.Add(new EjectedPlayerFlag());
            if (flagConfiguration.FreeThrowNotLinkedToFoulFlagEnabled) _flags.Add(new FreeThrowNotLinkedToFoulFlag());
            if (flagConfiguration.GameClockZeroFlagEnabled) _flags.Add(new GameClockZeroFlag());
            if (flagConfiguration.InvalidActionPossessionFlagEnabled) _flags.Add(new InvalidActionPossessionFlag());
            if (flagConfiguration.InvalidFreeThrowTeamFlagEnabled) _flags.Add(new InvalidFreeThrowTeamFlag());
            if (flagConfiguration.InvalidGameTimeForThrowInFoulTypeFlagEnabled) _flags.Add(new InvalidGameTimeForThrowInFoulTypeFlag());
            // This check alone is given the ruleset provider, for use while it flags.
            if (flagConfiguration.InvalidHeadCoachChallengeFlagEnabled) _flags.Add(new InvalidHeadCoachChallengeFlag(gameRulesetProvider));
            if (flagConfiguration.InvalidSubstitutionFlagEnabled) _invalidSubstitutionFlag = new InvalidSubstitutionFlag(playersOnCourtReadModelAggregator);
            if (flagConfiguration.MissingAssistFlagEnabled) _flags.Add(new MissingAssistFlag());
            if (flagConfiguration.PlayerNotOnCourtFlagEnabled) _flags.Add(new PlayerNotOnCourtFlag(playersOnCourtReadModelAggregator));
            if (flagConfiguration.SequentialSubstitutionRemovalFlagEnabled) _flags.Add(new SequentialSubstitutionRemovalFlag());
            if (flagConfiguration.PlayerNotParticipatingFlagEnabled) _flags.Add(new PlayerNotParticipatingFlag());
            if (flagConfiguration.PlayerDoubleParticipationFlagEnabled) _flags.Add(new PlayerDoubleParticipationFlag());
        }

        /// <summary>
        /// Runs each enabled check in turn against one shared set, so a container changed by
        /// several checks appears once in the result; with no checks enabled the set comes back
        /// empty.
        /// </summary>
        public HashSet<int> ReFlagActions(ActionContainerViewModel flagsChangedFrom, MatchContext matchContext)
        {
            var updatedContainerIds = new HashSet<int>();

            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName("Calculating flags", $"{nameof(ActionsFlagger)}.{nameof(ReFlagActions)}"), MetricsHelper.CreateContextWithFixtureId(matchContext.FixtureId), false))
            {
                foreach (var flag in _flags)
                    TryFlagContainers(flag, flagsChangedFrom, matchContext, updatedContainerIds);
            }

            return updatedContainerIds;
        }

        public HashSet<int> ReFlagSubstitutions(MatchContext matchContext)
        {
            var updatedContainerIds = new HashSet<int>();

            // A disabled substitution check yields an empty set rather than null, so callers can
            // iterate the result without a check.
            if (_invalidSubstitutionFlag == null)
                return updatedContainerIds;

            // Unlike the checks run by ReFlagActions, this call has no try/catch here, so an
            // exception reaches the caller.
            _invalidSubstitutionFlag.FlagContainers(matchContext, updatedContainerIds);

            return updatedContainerIds;
        }

        /// <summary>
        /// Wraps one check in its own timing and exception handling, so a failure leaves the ids
        /// already added by earlier checks in the set.
        /// </summary>
        private static void TryFlagContainers(IFlag flag, ActionContainerViewModel flagsChangedFrom, MatchContext matchContext, ISet<int> updatedContainerIds)
        {
            try
            {
                using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName("Flagging", $"{flag.GetType()}.{nameof(IFlag.FlagContainers)}"), MetricsHelper.CreateContextWithFixtureId(matchContext.FixtureId), true))
                {
                    flag.FlagContainers(flagsChangedFrom, matchContext, updatedContainerIds);
                }
            }
            catch (Exception e)
            {
                // The full type name identifies which check failed; the exception is not rethrown.
                _logger.Error(e, "Failed to flag: {0}", flag.GetType().FullName);
            }
        }
    }
}
