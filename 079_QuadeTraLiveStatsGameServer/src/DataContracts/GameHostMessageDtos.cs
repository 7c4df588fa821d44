/*
 * Serializable messages a game host sends about itself, each naming its origin host. The host can
 * report that it started, that it is running with new and old game descriptors, or that it stopped
 * with a list of its games. An envelope holds any one of them under the base type, so all of them
 * travel in a single field.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;


namespace QuadeTra.LiveStats.GameServer.DataContracts
{
    [DataContract]
    public class GameHostMessageDto : IDto
    {
        [DataMember(Name = "originHost", IsRequired = true)]
        public string OriginHost { get; set; }
    }

    [DataContract]
    public sealed class GameHostRunningDto : GameHostMessageDto
    {
        /// <summary>
        /// These are public fields rather than properties; DataMember still makes them serialized.
        /// </summary>
        [DataMember(Name = "newGames", IsRequired = true)]
        public GameDescriptorDto[] NewGames;

        [DataMember(Name = "oldGames", IsRequired = true)]
        public GameDescriptorDto[] OldGames;
    }

    [DataContract]
    public sealed class GameHostStartedDto : GameHostMessageDto
    {
    }

    [DataContract]
    public sealed class GameHostMessageEnvelopeDto : IDto
    {
        public GameHostMessageEnvelopeDto(GameHostMessageDto message)
        {
            // A null message is rejected when the envelope is built.
            Guard.ArgumentNotNull(message, nameof(message));
            Message = message;
        }

        [DataMember(Name = "message", IsRequired = true)]
        public GameHostMessageDto Message { get; set; }
    }

    [DataContract]
    public sealed class GameHostStoppedDto : GameHostMessageDto
    {
        [DataMember(Name = "games", IsRequired = true)]
        public GameDescriptorDto[] Games { get; set; }
    }
}
