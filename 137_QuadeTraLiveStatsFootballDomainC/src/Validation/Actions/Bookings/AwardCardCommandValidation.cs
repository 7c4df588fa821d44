/*
 * Checks an award-card command against the fixture with two registered rules. A card with no
 * effect action must name a team, and a card tied to an effect action must point at a logged
 * action that implements IEffect.
 */
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings;

public class AwardCardCommandValidation : CardWorkflowCommandValidationBase<AwardCardCommand>
{
    public AwardCardCommandValidation()
    {
        AddValidation(ValidateTeam);
        AddValidation(RelatedActionTypeIsCorrect);
    }

    private static void RelatedActionTypeIsCorrect(AwardCardCommand command, Fixture fixture)
    {
        // Both the VAR link and the effect link go to the shared single-relationship check before
        // the effect action is looked at.
        VarCommandValidations.ValidateHasSingleRelationship(command.StartedBecauseOfVarId,
            command.EffectActionId);

        if (!command.EffectActionId.HasValue)
        {
            return;
        }

        if (fixture.ActionLog.GetGameAction(command.EffectActionId.Value) is not IEffect)
        {
            throw ErrorCodes.Cards.CardCanOnlyBeAwardedByPredefinedActions.Exception(Resources
                .AwardCardCommandValidation_RelatedActionTypeIsCorrect_Card_can_only_be_invoked_by_pre_defined_actions_);
        }
    }

    private static void ValidateTeam(AwardCardCommand command, Fixture fixture)
    {
        // A card raised by an effect action needs no team here, so the team rule applies only to
        // cards given directly.
        if (command.EffectActionId.HasValue)
        {
            return;
        }

        TeamValidations.TeamMustBeSpecified(command.TeamId,
            Resources.Fixture_AwardRedCard_Team_for_card_must_be_either_one_or_two);
    }
}
