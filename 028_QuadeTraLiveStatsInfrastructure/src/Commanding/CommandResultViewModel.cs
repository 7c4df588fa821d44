/*
 * Extends the shared hub result with command and correlation ids, so a failure can be reported
 * together with the ids of the command it belongs to. Only a failure factory exists; any other
 * instance must be built through the public setters.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Infrastructure.Commanding
{
    [DataContract]
    [Obsolete("Hub methods should be refactored to throw exceptions.")]
    public class CommandResultViewModel : ResultViewModelBase
    {
        /// <summary>
        /// Unlike in CommandIdentifier, commandId is not marked required here.
        /// </summary>
        [DataMember(Name = "commandId")]
        public Guid CommandId { get; set; }

        [DataMember(Name = "correlationId")]
        public Guid CorrelationId { get; set; }

        public static CommandResultViewModel CreateFailedCommandResultViewModel(
            string fixtureId,
            Guid commandId, 
            Guid correlationId,
            string errorMessage)
        {
            // WasSuccessful is set to false explicitly, although false is already the default for
            // bool.
            var result = new CommandResultViewModel
                             {
                                 FixtureId = fixtureId,
                                 CommandId = commandId,
                                 CorrelationId = correlationId,
                                 WasSuccessful = false,
                                 ExceptionMessage = errorMessage
                             };

            return result;
        }
    }
}
