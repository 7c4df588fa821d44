/*
 * Assigns a team to a VAR action. Execute passes the VAR action id, the team id and the UTC
 * timestamp to Fixture.AssignVarTeam. The base class is given an AssignVarTeamCommandValidation.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Var
{
    internal class AssignVarTeamCommandHandler : FootballCommandHandlerBase<AssignVarTeamCommand>
    {
        public AssignVarTeamCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AssignVarTeamCommandValidation())
        {
        }

        protected override void Execute(AssignVarTeamCommand command, Fixture fixture)
        {
            fixture.AssignVarTeam(command.GameActionId, command.TeamId, command.TimeStampUtc);
        }
    }
}
