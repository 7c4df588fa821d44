/*
 * Updates both teams' details and staff on the fixture in one call. The values are translated with
 * EventTranslator, and the command's Validate flag goes along.
 */
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Translators;
using Staff = QuadeTra.LiveStats.Football.Domain.Setup.Staff;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Setup;

internal sealed class UpdateTeamDetailsCommandHandler : GameSetupCommandHandler<UpdateTeamDetailsCommand>
{
    public UpdateTeamDetailsCommandHandler(IAggregateRepository<Fixture, string> repository,
        ICommandValidation<UpdateTeamDetailsCommand> validation)
        : base(repository, validation)
    {
    }

    protected override void ExecuteGameSetupCommand(UpdateTeamDetailsCommand command, Fixture fixture)
    {
        // Team details go through EventTranslator, not CommandTranslator, and are passed even when
        // a team is missing from the command.
        var teamOneDetails = EventTranslator.Translate(command.TeamOne);
        var teamTwoDetails = EventTranslator.Translate(command.TeamTwo);

        // If the team or its staff list is null, an empty staff set is used. For example, a
        // TeamOne with no Staff gives team one an empty set while team two keeps its translated
        // staff.
        var teamOneStaff = command.TeamOne?.Staff == null ?
            new ReadOnlySet<Staff>() :
            new ReadOnlySet<Staff>(command.TeamOne.Staff.Select(EventTranslator.Translate));
        var teamTwoStaff = command.TeamTwo?.Staff == null ?
            new ReadOnlySet<Staff>() :
            new ReadOnlySet<Staff>(command.TeamTwo.Staff.Select(EventTranslator.Translate));

        // The arguments pair each team's details with its staff set, team one first.
        fixture.UpdateTeamDetails(teamOneDetails, teamOneStaff, teamTwoDetails, teamTwoStaff, command.Validate);
    }
}
