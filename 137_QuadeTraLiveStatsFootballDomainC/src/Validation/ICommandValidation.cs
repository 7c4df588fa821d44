using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation
{
    /// <summary>
    /// A check a command must pass against the fixture before its handler runs; it throws when the
    /// command does not fit. Contravariant, so a validation of a base command serves derived ones.
    /// </summary>
    public interface ICommandValidation<in TCommand>
        where TCommand : Command
    {
        void Validate(TCommand command, Fixture fixture);
    }
}
