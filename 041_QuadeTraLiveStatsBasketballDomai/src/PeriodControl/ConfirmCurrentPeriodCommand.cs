using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl
{
    /// <summary>
    /// Confirms that the period is over and can be transitioned to Ended state or prevents it from doing it automatically
    /// while period clock hasn't expired and provided there are no scheduled gameclock change events.
    /// </summary>
    [DataContract]
    public class ConfirmCurrentPeriodCommand : FibaCommand
    {
        /// <summary>
        /// The command has no data. Everything it needs comes from the base command ids.
        /// </summary>
        public ConfirmCurrentPeriodCommand() { }

        public ConfirmCurrentPeriodCommand(Guid commandId, Guid correlationId, string fixtureId)
            : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
