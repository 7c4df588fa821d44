/*
 * Interrupts a running match. The command's period time and delay are passed as given, and the
 * interruption reason is translated.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.MatchStateControl;

public sealed class InterruptMatchCommandHandler : CommandHandlerBase<InterruptMatchCommand>
{
    /// <summary>
    /// An InterruptMatchCommandValidation instance is given to the base class alongside the
    /// repository.
    /// </summary>
    public InterruptMatchCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new InterruptMatchCommandValidation())
    {
    }

    protected override void Execute(Fixture fixture, InterruptMatchCommand command) =>
        fixture.InterruptMatch(command.PeriodTime, command.Delay, command.InterruptionReason.Translate());
}
