/*
 * Records the reason for a VAR review. Execute passes the VAR action id, the command's Reason as
 * it stands and the UTC timestamp to Fixture.AssignVarReason. The base class receives an
 * AssignVarReasonCommandValidation.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Var
{
    internal class AssignVarReasonCommandHandler : FootballCommandHandlerBase<AssignVarReasonCommand>
    {
        public AssignVarReasonCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignVarReasonCommandValidation())
        {
        }

        protected override void Execute(AssignVarReasonCommand command, Fixture fixture)
        {
            fixture.AssignVarReason(command.GameActionId, command.Reason, command.TimeStampUtc);
        }
    }
}
