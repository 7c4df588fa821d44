/*
 * Records the outcome of a VAR review. Execute passes the VAR action id, the command's Outcome as
 * it stands and the UTC timestamp to Fixture.AssignVarOutcome. The base class receives an
 * AssignVarOutcomeCommandValidation.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Var
{
    internal class AssignVarOutcomeCommandHandler : FootballCommandHandlerBase<AssignVarOutcomeCommand>
    {
        public AssignVarOutcomeCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignVarOutcomeCommandValidation())
        {
        }

        protected override void Execute(AssignVarOutcomeCommand command, Fixture fixture)
        {
            fixture.AssignVarOutcome(command.GameActionId, command.Outcome, command.TimeStampUtc);
        }
    }
}
