/*
 * Removes a fighter from a fighting foul. The command deletes the fighter's individual foul,
 * publishes FightParticipantRemovedEventDto and rechecks the bench foul. The handler then drops
 * the FightingPerson from that team's fighter list.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;

namespace QuadeTra.LiveStats.Basketball.Domain;

partial class Fixture
{
    public void RemoveFightParticipant(int gameActionId, TeamIdDto teamId, long personId, PersonRoleDto role)
    {
        var fightingFoul = GetGameAction<FightingFoul>(gameActionId);
        // The fighter is found by team and person id only; the role is passed through to the
        // event.
        var fightingFoulPerson = GetFightingPerson(fightingFoul, teamId, personId);
        DeleteAction(fightingFoulPerson.FoulId);
        PublishEvent(new FightParticipantRemovedEventDto(FixtureId, fightingFoul.Id, teamId, personId, role));
        EnsureBenchFoulAsRequired(fightingFoul.Id, teamId);
    }

    #region ApplyEvent

    private void ApplyEvent(FightParticipantRemovedEventDto @event)
    {
        var fightingFoul = GetGameAction<FightingFoul>(@event.GameActionId);
        fightingFoul.GetTeamFighters(@event.TeamId).Remove(GetFightingPerson(fightingFoul, @event.TeamId, @event.PersonId));
    }

    #endregion
}
