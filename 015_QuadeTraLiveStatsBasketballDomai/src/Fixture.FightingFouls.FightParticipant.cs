/*
 * Adds a person to a fighting foul. The command rejects duplicates, creates a child foul under the
 * fighting foul, sets it to no-foul-on with the ruleset's default fighting type, and allocates it
 * to the person. It then publishes FightParticipantAddedEventDto and checks whether a bench foul
 * is needed. The ApplyEvent handler appends a matching FightingPerson to that team's fighter list.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain;

partial class Fixture
{
    public void AddFightParticipant(int gameActionId, TeamIdDto teamId, long personId, PersonRoleDto role)
    {
        var fightingFoul = GetGameAction<FightingFoul>(gameActionId);
        // A duplicate is the same person id on the chosen team whose foul type is still one of the
        // ruleset's fighting types. A fighter whose type was changed to something else does not
        // block a re-add.
        var person1AlreadyExist = teamId == TeamIdDto.Team1 && fightingFoul.Team1Fighters.Any(x =>
            x.PersonId == personId && x.FoulType.In(GameRuleset.FightingFoul.FightingFoulTypes.ToDtoActions()));
        var person2AlreadyExist = teamId == TeamIdDto.Team2 && fightingFoul.Team2Fighters.Any(x =>
            x.PersonId == personId && x.FoulType.In(GameRuleset.FightingFoul.FightingFoulTypes.ToDtoActions()));
        // An Unspecified team is rejected with the same already-registered error.
        if (person1AlreadyExist || person2AlreadyExist || teamId == TeamIdDto.Unspecified)
        {
            throw ErrorCode.FightParticipantAlreadyRegistered
                .Exception(Properties.Resources.FightParticipantAlreadyAdded);
        }


        var fightingAction = GameRuleset.FightingFoul.DefaultFightingFoulType.Value.ToDtoAction();
        // An inserted fighting foul gets its child foul through InsertChildFoul, which also
        // receives the person and role. Otherwise CreateChildFoul is used. Both take the fighting
        // foul's game time through CloneClockTime.
        var newFoulId = fightingFoul.IsInserted
            ? InsertChildFoul(CloneClockTime(fightingFoul.GameTime), teamId, fightingAction, fightingFoul.Id, personId,
                role)
            : CreateChildFoul(CloneClockTime(fightingFoul.GameTime), teamId, fightingAction, fightingFoul.Id);

        SetNoFoulOn(newFoulId);
        AssignFoulType(newFoulId, fightingAction);
        AllocateFoulToPerson(newFoulId, personId, role);
        PublishEvent(new FightParticipantAddedEventDto(FixtureId, fightingFoul.Id, teamId, personId, role, newFoulId));
        EnsureBenchFoulAsRequired(fightingFoul.Id, teamId);
    }

    #region ApplyEvent

    private void ApplyEvent(FightParticipantAddedEventDto @event)
    {
        var fightingFoul = GetGameAction<FightingFoul>(@event.GameActionId);
        // FoulType is set to the ruleset default, matching the type the command assigned.
        // GetPersonOrThrow resolves the person by team, role and id.
        fightingFoul.GetTeamFighters(@event.TeamId).Add(new FightingPerson
        {
            Role = @event.Role.ToDomain(),
            FoulId = @event.FoulId,
            FoulType = GameRuleset.FightingFoul.DefaultFightingFoulType.Value.ToDtoAction(),
            Person = GetPersonOrThrow(@event.TeamId, @event.Role, @event.PersonId)
        });
    }

    #endregion
}
