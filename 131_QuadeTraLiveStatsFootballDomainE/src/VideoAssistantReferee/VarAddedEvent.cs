using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.VideoReviews
{
    /// <summary>
    /// A video review added to the log.
    /// </summary>
    [DataContract]
    public class VarAddedEvent : GameActionRegistrationEvent
    {
    }
}
