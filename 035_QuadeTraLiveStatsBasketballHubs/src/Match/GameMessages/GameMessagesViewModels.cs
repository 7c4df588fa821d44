/*
 * Defines the serializable status messages sent for a match. An abstract base leaves MessageType
 * to each subclass, which fixes it to one value. The delay and interruption variants also carry
 * their reason, and delays carry their length in milliseconds. The KnownType list lets a
 * DataContract serializer write and read any of the four subclasses where only the base type is
 * declared.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.GameMessages
{
    [DataContract]
    [KnownType(typeof(MatchDelayedGameMessageViewModel))]
    [KnownType(typeof(MatchInterruptedGameMessageViewModel))]
    [KnownType(typeof(MatchInProgressMessageViewModel))]
    [KnownType(typeof(MatchStartingOnTimeMessageViewModel))]
    public abstract class GameMessageViewModel
    {
        /// <summary>
        /// The property is get-only and abstract, so the value written as messageType always
        /// follows the concrete class rather than any stored value.
        /// </summary>
        [DataMember(Name = "messageType", IsRequired = true)]
        public abstract GameMessageType MessageType { get; }
    }

    [DataContract]
    public class MatchDelayedGameMessageViewModel : GameMessageViewModel
    {
        public override GameMessageType MessageType => GameMessageType.Delayed;

        [DataMember(Name = "delayInMilliseconds", IsRequired = true)]
        public int DelayInMilliseconds { get; set; }

        [DataMember(Name = "delayReason", IsRequired = true)]
        public MatchStartDelayReasonDto DelayReason { get; set; }
    }

    [DataContract]
    public class MatchInProgressMessageViewModel : GameMessageViewModel
    {
        public override GameMessageType MessageType => GameMessageType.InProgress;
    }

    [DataContract]
    public class MatchInterruptedGameMessageViewModel : GameMessageViewModel
    {
        public override GameMessageType MessageType => GameMessageType.Interrupted;

        [DataMember(Name = "interruptionReason", IsRequired = true)]
        public MatchInterruptionReasonDto InterruptionReason { get; set; }
    }

    [DataContract]
    public class MatchStartingOnTimeMessageViewModel : GameMessageViewModel
    {
        public override GameMessageType MessageType => GameMessageType.StartingOnTime;
    }
}
