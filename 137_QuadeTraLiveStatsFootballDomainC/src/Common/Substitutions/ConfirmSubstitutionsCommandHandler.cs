/*
 * Confirms a batch of substitutions in a single call. The base class gets a
 * ConfirmSubstitutionsCommandValidation, and Execute hands the whole SubstitutionIds collection to
 * Fixture.ConfirmSubstitutions without any timestamp, unlike the single-action confirm.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Substitutions;

internal class ConfirmSubstitutionsCommandHandler : FootballCommandHandlerBase<ConfirmSubstitutionsCommand>
{
    public ConfirmSubstitutionsCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new ConfirmSubstitutionsCommandValidation())
    {
    }

    protected override void Execute(ConfirmSubstitutionsCommand command, Fixture fixture)
    {
        fixture.ConfirmSubstitutions(command.SubstitutionIds);
    }
}
