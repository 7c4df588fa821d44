/*
 * A game message reporting that the match was interrupted, with the reason it was stopped.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.GameMessages
{
    [DataContract]
    public class MatchInterruptedGameMessageViewModel : GameMessageViewModel
    {
        /// <summary>
        /// The type is always Interrupted.
        /// </summary>
        public override GameMessageType MessageType
        {
            get { return GameMessageType.Interrupted; }
        }

        /// <summary>
        /// Required, so deserialization fails when the reason is missing.
        /// </summary>
        [DataMember(Name = "interruptionReason", IsRequired = true)]
        public MatchInterruptionReasonDto InterruptionReason { get; set; }
    }
}
