/*
 * Ends a match early in a fixed order. The clock is stopped first, but only if the rules enable
 * it. The current period is then closed and confirmed. After that the early finish is recorded,
 * the spectator count is stored and the match is completed with the flagged-action count.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.State;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;
using QuadeTra.LiveStats.Domain;
using System;


namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.MatchStateControl
{
    public sealed class FinishMatchEarlyCommandHandler : CommandHandlerBase<FinishMatchEarlyCommand>
    {
        public FinishMatchEarlyCommandHandler(IAggregateRepository<Fixture, string> repository) 
            : base(repository, new FinishMatchEarlyCommandValidation())
        {

        }

        protected override void Execute(Fixture fixture, FinishMatchEarlyCommand command)
        {
            var period = fixture.PeriodAggregate.Current;

            // When the clock is disabled in the configuration, no stop is recorded and the method
            // goes on to the period steps.
            if (fixture.GameRuleset.Game.Configuration.IsClockEnabled)
            {
                // A missing game time stops the clock at zero. For example, a null GameTime with
                // the clock enabled calls StopClock(actualUtc, 00:00:00, false).
                var time = command.ClockTime.GameTime ?? TimeSpan.Zero;
                fixture.StopClock(command.ClockTime.ActualTimeUtc, time, false);
            }

            // A started period must be finished early before it can be confirmed. An ended period
            // only needs confirming. Any other state skips both calls.
            if (period.PeriodState == PeriodState.Started) {
                fixture.FinishCurrentPeriodEarly(command.ClockTime.GameTime);
                fixture.ConfirmCurrentPeriod();
            }
            else if (period.PeriodState == PeriodState.Ended) {
                fixture.ConfirmCurrentPeriod();
            }

            // Runs only after the period is settled, so the match-level early finish comes after
            // the period has been confirmed.
            fixture.FinishMatchEarly(CommandModelTranslator.Translate(command.ClockTime), command.Reason);
            fixture.UpdateSpectatorsCount(command.SpectatorsCount);
            fixture.CompleteMatch(command.FlaggedActionsCount);
        }
    }
}
