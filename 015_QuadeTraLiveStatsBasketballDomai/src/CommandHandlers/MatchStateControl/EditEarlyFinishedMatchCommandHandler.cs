/*
 * Edits the recorded early finish of a match. If the current period is no longer pending, its
 * early finish is edited first, from the command's game time. The match-level early finish is then
 * edited with the translated clock time and the reason.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Basketball.Domain.Validators.MatchStateControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.MatchStateControl;

public sealed class EditEarlyFinishedMatchCommandHandler : CommandHandlerBase<EditEarlyFinishedMatchCommand>
{
    public EditEarlyFinishedMatchCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new EditEarlyFinishedMatchCommandValidation())
    {
    }

    protected override void Execute(Fixture fixture, EditEarlyFinishedMatchCommand command)
    {
        // The period edit runs only when the period is not pending. That is presumably an
        // early-finished period, so a pending period has nothing of its own to adjust.
        if (!fixture.PeriodAggregate.Current.Pending)
        {
            fixture.EditCurrentPeriodEarlyFinish(command.ClockTime.GameTime);
        }
        fixture.EditEarlyFinishMatch(CommandModelTranslator.Translate(command.ClockTime), command.Reason);
    }
}
