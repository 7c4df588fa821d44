/*
 * Removes the current period's last transition. The command's two flags pick which transitions may
 * be deleted: ended back to pending, and pending back to started. The actual UTC time is passed
 * along, and a dedicated validation checks the command first.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl;
using QuadeTra.LiveStats.Basketball.Domain.Validators.PeriodControl;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.PeriodControl
{
    /// <summary>
    /// This handler is internal, so it can only be registered from inside this assembly.
    /// </summary>
    internal sealed class DeleteCurrentPeriodTransitionCommandHandler : CommandHandlerBase<DeleteCurrentPeriodTransitionCommand>
    {
        public DeleteCurrentPeriodTransitionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new DeleteCurrentPeriodTransitionCommandValidation())
        {
        }

        protected override void Execute(Fixture fixture, DeleteCurrentPeriodTransitionCommand command)
        {
            fixture.DeleteCurrentPeriodTransition(command.IncludeEndedToPendingDeletion, command.IncludePendingToStartedDeletion, command.ActualTimeUtc);
        }
    }
}
