/*
 * Accepts a change to potential injury time only while the game is not over and the current period
 * has no confirmed injury time action logged.
 */
using QuadeTra.LiveStats.Domain;
using InjuryTimeAction = QuadeTra.LiveStats.Football.Domain.Clocks.InjuryTimeAction;
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;

public class FootballChangePotentialInjuryTimeCommandValidation : FootballCommandValidation<ChangePotentialInjuryTimeCommand>
{
    public FootballChangePotentialInjuryTimeCommandValidation()
    {
        AddValidation(new GameIsNotOverValidation());
        AddValidation(ValidateThereAreNoInjuryActions);
    }

    private static void ValidateThereAreNoInjuryActions(ChangePotentialInjuryTimeCommand command, Fixture fixture)
    {
        // Only the current period is searched, so confirmed injury time in an earlier period does
        // not block a potential value in this one. A single InjuryTimeAction in this period is
        // enough to refuse.
        if (fixture.ActionLog.GetGameActionsInPhase<InjuryTimeAction>(fixture.CurrentPeriod.Id).Length > 0)
        {
            throw ErrorCodes.Game.CannotAddPotentialInjuryTimeWhenConfirmedInjuryTimeExists.Exception(Resources.FootballChangePotentialInjuryTimeCommandValidation_ValidateThereAreNoInjuryActions_Cannot_add_potential_injury_time_as_confirmed_injury_time_already_exists_);
        }
    }
}
