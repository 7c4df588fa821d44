/*
 * Registers a technical compensation foul for a player on an existing foul.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Fouls
{
	public sealed class RegisterTechnicalCompensationFoulCommandHandler : CommandHandlerBase<RegisterTechnicalCompensationFoulCommand>
    {
		public RegisterTechnicalCompensationFoulCommandHandler(
            IAggregateRepository<Fixture, string> repository
            )
            : base(repository)
        {
			
        }

		protected override void Execute(Fixture fixture, RegisterTechnicalCompensationFoulCommand command)
		{
			// The foul id, the player id and the foul subtype all pass through untranslated.
			fixture.RegisterTechnicalCompensationFoul(command.FoulId, command.PlayerId, command.FoulSubtype);
		}
	}
}
