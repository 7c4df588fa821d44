/*
 * Links a VAR action to the action it reviews. Execute passes the VAR's own action id, the id of
 * the action under review and the UTC timestamp to Fixture.AssignVar. An
 * AssignVarCommandValidation is given to the base class.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Var
{
    internal class AssignVarCommandHandler : FootballCommandHandlerBase<AssignVarCommand>
    {
        public AssignVarCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignVarCommandValidation())
        {
        }

        protected override void Execute(AssignVarCommand command, Fixture fixture)
        {
            fixture.AssignVar(command.GameActionId, command.ActionUnderReviewId, command.TimeStampUtc);
        }
    }
}
