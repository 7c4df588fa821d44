using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// A team's name and codes; the play-by-play prefers LongCode and falls back to ShortCode.
    /// </summary>
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class TeamDetails
    {
        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "shortCode")]
        public string ShortCode { get; set; }

        [DataMember(Name = "longCode")]
        public string LongCode { get; set; }
    }
}
