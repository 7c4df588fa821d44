using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// An official of the game, by the role they work in (the OfficialRole values).
    /// </summary>
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class Official
    {
        [DataMember(Name = "role")]
        public OfficialRole Role { get; set; }
    }
}
