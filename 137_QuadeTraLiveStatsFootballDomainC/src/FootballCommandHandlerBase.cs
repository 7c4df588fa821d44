/*
 * Base for football command handlers: the sealed Execute loads the fixture, runs the optional
 * validation, lets the subclass apply the command and then stores the fixture. Any exception on
 * that path, validation failures included, skips Store, resets the repository and is rethrown.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Extensions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers
{
	public abstract class FootballCommandHandlerBase<TCommand> : CommandHandlerBase<TCommand>
		where TCommand : FootballCommandBase
	{
		private readonly ICommandValidation<TCommand> _validation;
		private readonly IAggregateRepository<Fixture, string> _repository;

		protected abstract void Execute(TCommand command, Fixture fixture);

		protected FootballCommandHandlerBase(IAggregateRepository<Fixture, string> repository, ICommandValidation<TCommand> validation)
		{
			_repository = repository;
			_validation = validation;
		}

		protected sealed override void Execute(TCommand command)
		{
			// The fixture is loaded before the try, so a failure in Get is not followed by Reset.
			Fixture fixture = _repository.Get(command.FixtureId);

			try
			{
				_validation?.Validate(command, fixture);
				Execute(command, fixture);
				_repository.Store(fixture);
			}
			catch
			{
				_repository.Reset();
				throw;
			}
		}
	}
}
