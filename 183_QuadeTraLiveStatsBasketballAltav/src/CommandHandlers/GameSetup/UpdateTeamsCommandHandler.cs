/*
 * Updates team details and members: loads the Fixture, applies each part the command supplies, and
 * stores the fixture once at the end.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.GameSetup
{
    public class UpdateTeamsCommandHandler : CommandHandlerBase<UpdateTeamsCommand>
    {
        public UpdateTeamsCommandHandler(IRepository repo) : base(repo)
        {
        }

        protected override void Execute(UpdateTeamsCommand command)
        {
            Fixture fixture = Repository.Get<Fixture>(command.FixtureId);
            // General information is sent when either detail is present, so one of the two
            // arguments can still be null.
            if (command.Team1Details != null || command.Team2Details != null)
                fixture.UpdateGeneralTeamsInformation(command.Team1Details, command.Team2Details);

            // Members are handled per team after the general details; a null member list leaves
            // that team's members alone.
            if (command.Team1Members != null)
                fixture.UpdateTeamMembers(TeamId.Team1, command.Team1Members);

            if (command.Team2Members != null)
                fixture.UpdateTeamMembers(TeamId.Team2, command.Team2Members);

            Repository.Store(fixture);
        }
    }
}
