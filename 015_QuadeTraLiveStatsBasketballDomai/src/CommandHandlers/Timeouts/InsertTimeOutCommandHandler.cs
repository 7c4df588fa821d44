/*
 * Inserts a timeout at a translated position, with an insert time translated against the fixture's
 * GameRules. It also passes the translated subtype and team and the blood-rule and call-review
 * values. Unlike the edit handler, it never touches review flags.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Timeouts;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Timeouts
{
	public sealed class InsertTimeOutCommandHandler : CommandHandlerBase<InsertTimeOutCommand>
	{
		public InsertTimeOutCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, InsertTimeOutCommand command)
		{
			fixture.InsertTimeOut(
				CommandModelTranslator.Translate(command.Position),
				CommandModelTranslator.Translate(command.InsertTime, fixture.GameRules),
				CommandModelTranslator.Translate(command.Subtype),
				CommandModelTranslator.Translate(command.Team), 
				command.IsBloodRule, 
				command.IsCallReview);
		}
	}
}
