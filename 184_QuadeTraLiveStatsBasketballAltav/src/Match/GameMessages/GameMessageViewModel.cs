/*
 * Abstract base for game status messages sent through DataContract serialization. The KnownType
 * list lets the serializer write and read the four concrete message classes through this base
 * type.
 */
#region Using Directives

using System.Runtime.Serialization;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.GameMessages
{
    [DataContract]
    [KnownType(typeof(MatchStartingOnTimeMessageViewModel))]
    [KnownType(typeof(MatchInProgressMessageViewModel))]
    [KnownType(typeof(MatchInterruptedGameMessageViewModel))]
    [KnownType(typeof(MatchDelayedGameMessageViewModel))]
    public abstract class GameMessageViewModel
    {
        /// <summary>
        /// Each subclass supplies its own fixed type tag, which is serialized as messageType.
        /// </summary>
        [DataMember(Name="messageType", IsRequired = true)]
        public abstract GameMessageType MessageType { get; }
    }
}
