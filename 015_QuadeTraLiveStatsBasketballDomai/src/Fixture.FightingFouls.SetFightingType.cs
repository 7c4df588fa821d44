/*
 * Changes one fighter's foul type within a fighting foul. Types outside the ruleset's fighting
 * foul types are rejected. The fighter's individual foul gets the new type, and
 * FightingTypeSetEventDto is published. Its handler stores the type on the FightingPerson.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Core;
using Properties = QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain;

partial class Fixture
{
    public void SetFightingType(
        int gameActionId,
        TeamIdDto teamId,
        long personId,
        PersonRoleDto role,
        ActionSubtypeDto fightingType)
    {
        // The type is validated before the fighting foul is looked up, so a disallowed type fails
        // with FightTypeNotAllowed whatever the game action id is.
        if (fightingType.NotIn(GameRuleset.FightingFoul.FightingFoulTypes.ToDtoActions()))
        {
            throw ErrorCode.FightTypeNotAllowed.Exception(
                string.Format(Properties.Resources.FightType_0_NotAllowed, fightingType));
        }


        var fightingFoul = GetGameAction<FightingFoul>(gameActionId);

        var fightingFoulPerson = GetFightingPerson(fightingFoul, teamId, personId);
        AssignFoulType(fightingFoulPerson.FoulId, fightingType);
        PublishEvent(
            new FightingTypeSetEventDto(FixtureId, gameActionId, teamId, personId, role, fightingType));
    }

    #region ApplyEvent

    private void ApplyEvent(FightingTypeSetEventDto @event)
    {
        var fightingFoul = GetGameAction<FightingFoul>(@event.GameActionId);
        var fightingFoulPerson = GetFightingPerson(fightingFoul, @event.TeamId, @event.PersonId);
        // This stored type is what CreateFightingFreeThrows matches against the penalties
        // configuration to find how many throws a fighter can take.
        fightingFoulPerson.FoulType = @event.FightingType;
    }

    #endregion
}
