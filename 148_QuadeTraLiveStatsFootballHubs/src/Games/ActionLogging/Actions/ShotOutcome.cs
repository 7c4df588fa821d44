using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    /// <summary>
    /// Sorts shots by whether they count for goalkeeping statistics.
    /// </summary>
    [DataContract]
    public enum ShotOutcome
    {
        /// <summary>
        /// Shot not on target, but <em>not</em> a goalkeeping action.
        /// </summary>
        [EnumMember]
        OffTarget,

        /// <summary>
        /// Shot on target, this is a goalkeeping action.
        /// </summary>
        [EnumMember]
        OnTarget,

        /// <summary>
        /// Shot blocked by a player before being able to be assessed for goalkeeping purposes.
        /// </summary>
        [EnumMember]
        Blocked
    }
}
