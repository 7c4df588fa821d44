/*
 * Contract that supplies the team members for one team of a fixture, and that fixture's general
 * game information.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common;

public interface IGameDetailsProvider
{
    TeamMemberInfoDtoV2[] GetTeamMembers(string fixtureId, TeamIdDto teamId);

    GeneralGameInfoDtoV2 GetGeneralGameInfo(string fixtureId);
}
