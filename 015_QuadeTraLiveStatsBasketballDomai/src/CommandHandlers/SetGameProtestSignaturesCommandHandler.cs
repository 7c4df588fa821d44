/*
 * Converts every command signature to a DTO with ToDto and passes the resulting array to the
 * fixture's SetGameProtestSignatures. The pre-game and post-game signature handlers follow the
 * same pattern.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public sealed class SetGameProtestSignaturesCommandHandler : CommandHandlerBase<SetGameProtestSignaturesCommand>
	{
		public SetGameProtestSignaturesCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, SetGameProtestSignaturesCommand command)
		{	
			fixture.SetGameProtestSignatures(command.Signatures.Select(x => x.ToDto()).ToArray());
		}
	}
}
