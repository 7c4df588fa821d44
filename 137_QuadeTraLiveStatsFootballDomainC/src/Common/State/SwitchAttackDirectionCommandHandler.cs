using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.State;

/// <summary>
/// Handles switch attack direction commands submitted from the UI.
/// </summary>
internal class SwitchAttackDirectionCommandHandler : FootballCommandHandlerBase<SwitchAttackDirectionCommand>
{
    /// <summary>
    /// Initializes a new instance of the SwitchAttackDirectionCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public SwitchAttackDirectionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new SwitchAttackDirectionCommandValidation())
    {
    }

    /// <summary>
    /// Takes no direction. The Fixture flips the current attack direction, so sending the command
    /// twice returns it to where it started.
    /// </summary>
    protected override void Execute(SwitchAttackDirectionCommand command, Fixture fixture)
    {
        fixture.SwitchAttackDirection(command.TimeStampUtc);
    }
}
