/*
 * Confirms the current period and may then change shooting direction. The game rules are asked,
 * with the fixture's current period as it stands after confirmation, whether direction should
 * update. If they say yes, Team1 is set to Team2's present direction.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Validators.PeriodControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.PeriodControl
{
    public sealed class ConfirmCurrentPeriodCommandHandler : CommandHandlerBase<ConfirmCurrentPeriodCommand>
    {
        public ConfirmCurrentPeriodCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new ConfirmPeriodCommandValidation())
        {
        }

        protected override void Execute(Fixture fixture, ConfirmCurrentPeriodCommand command)
        {
            fixture.ConfirmCurrentPeriod();

            // This check must come after ConfirmCurrentPeriod. Otherwise the rule would be tested
            // against the period state from before confirmation.
            if (fixture.GameRuleset.ShouldUpdateShootingDirection(fixture.CurrentPeriod))
            {
                fixture.UpdateTeamShootingDirection(fixture.Team1.Id, fixture.Team2.ShootingDirection);
            }
        }
    }
}
