/*
 * Converts the command's signatures to DTOs with ToDto, materialises them into an array, and
 * passes it to the fixture's SetPreGameSignatures in one call.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public sealed class SetPreGameSignaturesCommandHandler : CommandHandlerBase<SetPreGameSignaturesCommand>
	{
		public SetPreGameSignaturesCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, SetPreGameSignaturesCommand command)
		{	
			fixture.SetPreGameSignatures(command.Signatures.Select(x => x.ToDto()).ToArray());
		}
	}
}
