using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Clocks;

/// <summary>
/// Records injury time in the current phase; the league's validation decides whether any is allowed.
/// </summary>
internal class AddInjuryTimeCommandHandler : FootballCommandHandlerBase<AddInjuryTimeCommand>
{
    public AddInjuryTimeCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<AddInjuryTimeCommand> validation)
        : base(repository, validation)
    {
    }

    protected override void Execute(AddInjuryTimeCommand command, Fixture fixture)
    {
        fixture.AddInjuryTime(command.GameTime, command.TimeStampUtc, command.InjuryTime);
    }
}
