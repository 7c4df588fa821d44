/*
 * A game message reporting a delayed match, carrying the delay in milliseconds and a reason.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.GameMessages
{
    [DataContract]
    public class MatchDelayedGameMessageViewModel : GameMessageViewModel
    {
        /// <summary>
        /// The type is fixed to Delayed whatever the member values are.
        /// </summary>
        public override GameMessageType MessageType
        {
            get { return GameMessageType.Delayed; }
        }

        /// <summary>
        /// Nothing here checks the value, so zero or a negative number passes through unchanged.
        /// </summary>
        [DataMember(Name = "delayInMilliseconds", IsRequired = true)]
        public int DelayInMilliseconds { get; set; }

        [DataMember(Name = "delayReason", IsRequired = true)]
        public MatchStartDelayReasonDto DelayReason { get; set; }
    }
}
