/*
 * Loads the fixture and records a single free throw, passing the clock time, the made flag, the
 * shooter, the foul that led to it, the fast-break flag, the assist player and the SetId. It then
 * stores the fixture.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
	public class RegisterFreeThrowCommandHandler : CommandHandlerBase<RegisterFreeThrowCommand>
	{
		public RegisterFreeThrowCommandHandler(IRepository repo) : base(repo)
		{
		}

		protected override void Execute(RegisterFreeThrowCommand command)
		{
			var fixture = Repository.Get<Fixture>(command.FixtureId);
			fixture.RegisterFreeThrow(command.ClockTime, command.WasMade, command.PlayerId, command.FoulId, command.IsFastBreak, command.AssistPlayerId, command.SetId);
			Repository.Store(fixture);
		}
	}
}
