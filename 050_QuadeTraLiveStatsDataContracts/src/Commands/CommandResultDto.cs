/*
 * Wire form of a command's outcome, keyed by a fixture id marked RouteOn and linked back to the
 * command through CommandId and CorrelationId. Its FixtureId property also fulfils
 * IObjectWithFixtureId.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

namespace QuadeTra.LiveStats.DataContracts.Commands
{
    [DataContract]
    public class CommandResultDto : IDto, IObjectWithFixtureId
    {
        [DataMember(Name = "fixtureId")]
        [RouteOn]
        public string FixtureId { get; set; }

        [DataMember(Name = "commandId")]
        public Guid CommandId { get; set; }

        [DataMember(Name = "correlationId")]
        public Guid CorrelationId { get; set; }

        [DataMember(Name = "wasSuccessful")]
        public bool WasSuccessful { get; set; }

        /// <summary>
        /// With EmitDefaultValue set to false, a null message is left out of the payload. A
        /// successful result therefore carries only the fixture, the ids and the success flag.
        /// </summary>
        [DataMember(Name = "errorMessage", EmitDefaultValue = false)]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// These stay at their defaults (Undefined and 0) unless set when the command fails
        /// or filled by the serializer.
        /// </summary>
        [DataMember(Name = "errorKind", EmitDefaultValue = false)]
        public ErrorKind ErrorKind { get; set; }

        /// <summary>
        /// Like errorKind, a zero code is not written.
        /// </summary>
        [DataMember(Name = "errorCode", EmitDefaultValue = false)]
        public int ErrorCode { get; set; }

        public CommandResultDto(string fixtureId)
        {
            FixtureId = fixtureId;
        }
    }
}
