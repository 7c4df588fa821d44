/*
 * Base for infrastructure commands, carrying the command id, correlation id and user id. The
 * KnownType list lets the serializer read the five listed subclasses wherever this base type is
 * declared, such as InfrastructureCommandEnvelopeDto.Command.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.InfrastructureCommands
{
    [DataContract]
    [KnownType(typeof(GetActiveGamesCommandDto))]
    [KnownType(typeof(StartGameCommandDto))]
    [KnownType(typeof(StartGameInTestModeCommandDto))]
    [KnownType(typeof(StopGameCommandDto))]
    [KnownType(typeof(TakeMasterCommandDto))]
    public class InfrastructureCommandDto : IDto
    {
        protected InfrastructureCommandDto()
        {
        }

        [DataMember(Name = "commandId")]
        public Guid Id { get; set; }

        [DataMember(Name = "correlationId")]
        public Guid CorrelationId { get; set; }

        [DataMember(Name = "userId")]
        public string UserId { get; set; }
    }
}
