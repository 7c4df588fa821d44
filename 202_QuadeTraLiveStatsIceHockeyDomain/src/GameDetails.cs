using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// The game's details, as GameDetailsUpdatedEvent carries them.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class GameDetails
    {
        [DataMember(Name = "externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name = "matchId")]
        public string MatchId { get; set; }

        [DataMember(Name = "number")]
        public string Number { get; set; }
    }
}
