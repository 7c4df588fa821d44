/*
 * Inserts a timeout at command.Position with its clock time, subtype, team, and blood-rule and
 * call-review flags, then stores the fixture. RegisterTimeOut, in contrast, takes no position or
 * flags.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Timeouts;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Timeouts
{
    public class InsertTimeOutCommandHandler : CommandHandlerBase<InsertTimeOutCommand>
    {
        public InsertTimeOutCommandHandler(IRepository repo)
            : base(repo)
        {
        }

        protected override void Execute(InsertTimeOutCommand command)
        {
            var fixture = Repository.Get<Fixture>(command.FixtureId);
            fixture.InsertTimeOut(
                command.Position,
                command.ClockTime,
                command.Subtype,
                command.Team,
                command.IsBloodRule,
                command.IsCallReview);
            Repository.Store(fixture);
        }
    }
}
