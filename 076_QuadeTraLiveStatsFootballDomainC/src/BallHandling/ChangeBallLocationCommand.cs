using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.BallHandling
{
    /// <summary>
    /// Represents the request to change the ball location on the pitch.
    /// </summary>
    [DataContract]
    public class ChangeBallLocationCommand : InGameCommandBase
    {
        /// <summary>
        /// Required; when it is absent deserialization fails, so the value stays non-null.
        /// </summary>
        [DataMember(Name = "location", IsRequired = true)]
        public Location Location { get; set; }
    }
}
