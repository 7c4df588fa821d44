/*
 * Checks an inserted substitution only against its neighbours' times: within one period it must
 * not precede the previous action or follow the next.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions;

internal class InsertSubstitutionCommandValidation : FootballCommandValidation<InsertSubstitutionCommand>
{
    public InsertSubstitutionCommandValidation()
    {
        AddValidation(new InsertActionTimeValidation<SubstitutionAction>());
    }
}
