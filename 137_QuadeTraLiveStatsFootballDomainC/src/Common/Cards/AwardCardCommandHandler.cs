using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Cards
{
    /// <summary>
    /// Records a card: as the cause of an earlier action when the command names one, otherwise as a
    /// booking of the team at the given time, linked to the review it came from if any.
    /// </summary>
    internal class AwardCardCommandHandler : FootballCommandHandlerBase<AwardCardCommand>
    {
        public AwardCardCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AwardCardCommandValidation())
        {
        }

        protected override void Execute(AwardCardCommand command, Fixture fixture)
        {
            if (command.EffectActionId.HasValue)
            {
                fixture.AwardCardCausingAction(command.TimeStampUtc, command.CardType, command.EffectActionId.Value);
                return;
            }

            var bookingId = fixture.AwardCard(command.GameTime, command.TimeStampUtc, command.TeamId, command.CardType);

            if (command.StartedBecauseOfVarId != null)
            {
                fixture.AssignVar(command.StartedBecauseOfVarId.Value, bookingId, command.TimeStampUtc);
                fixture.AssignVarOutcome(command.StartedBecauseOfVarId.Value, Events.VideoReviews.VarOutcome.NewAction, command.TimeStampUtc);
            }
        }
    }
}
