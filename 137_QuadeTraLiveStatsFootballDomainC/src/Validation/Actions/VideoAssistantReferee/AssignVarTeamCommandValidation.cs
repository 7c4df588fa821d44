/*
 * Validates assigning a team to a VAR with only the shared GameIsNotOverValidation, so the command
 * passes only when that check does.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;

internal class AssignVarTeamCommandValidation : FootballCommandValidation<AssignVarTeamCommand>
{
    public AssignVarTeamCommandValidation()
    {
        AddValidation(new GameIsNotOverValidation());
    }
}
