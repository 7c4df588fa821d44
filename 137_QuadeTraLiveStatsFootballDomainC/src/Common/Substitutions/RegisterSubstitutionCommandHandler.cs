/*
 * Registers one player in a substitution for a team at a given game time, passing the IsOut flag
 * through to the fixture; validation is a RegisterSubstitutionCommandValidation instance built
 * here, not injected.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Substitutions;

internal class RegisterSubstitutionCommandHandler : FootballCommandHandlerBase<RegisterSubstitutionCommand>
{
    public RegisterSubstitutionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new RegisterSubstitutionCommandValidation())
    {
    }

    protected override void Execute(RegisterSubstitutionCommand command, Fixture fixture)
    {
        fixture.RegisterSubstitution(command.GameTime, command.TimeStampUtc, command.TeamId, command.PlayerId, command.IsOut);
    }
}
