/*
 * Edits a timeout through the shared edit pipeline, so the User review flag and Store are handled
 * by the base class.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Timeouts;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Timeouts
{
    public class EditTimeOutCommandHandler : EditGameActionCommandHandlerBase<EditTimeOutCommand>
    {
        public EditTimeOutCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        /// <summary>
        /// Passes the id, clock time, subtype, team, and the blood-rule and call-review flags to
        /// Fixture.EditTimeOut.
        /// </summary>
        internal override void ExecuteEditGameAction(Fixture fixture, EditTimeOutCommand command)
        {
            fixture.EditTimeOut(
                command.GameActionId,
                command.ClockTime,
                command.Subtype,
                command.Team,
                command.IsBloodRule,
                command.IsCallReview);
        }
    }
}
