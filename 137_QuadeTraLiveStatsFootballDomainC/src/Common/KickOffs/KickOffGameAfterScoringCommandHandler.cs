/*
 * Kicks the game off again after a score by passing the command's ScoringActionId, game time and
 * UTC timestamp to Fixture.KickOffGameAfterScoring. Here ScoringActionId is read without .Value,
 * unlike the edit and insert kick-off handlers.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.KickOffs;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.KickOffs;

internal class KickOffGameAfterScoringCommandHandler : FootballCommandHandlerBase<KickOffGameAfterScoringCommand>
{
	public KickOffGameAfterScoringCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new KickOffGameAfterScoringCommandValidation())
	{
	}

	protected override void Execute(KickOffGameAfterScoringCommand command, Fixture fixture)
	{
		fixture.KickOffGameAfterScoring(
					  command.ScoringActionId,
					  command.GameTime,
					  command.TimeStampUtc);
	}
}
