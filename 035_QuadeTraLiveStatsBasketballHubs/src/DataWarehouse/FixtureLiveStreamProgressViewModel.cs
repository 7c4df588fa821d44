/*
 * Data contract pushed to clients with a fixture's live-stream progress. It holds the fixture id,
 * whether post-game edits are being submitted, and the last message id and last acknowledged
 * message id, all marked required.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse
{
    [DataContract]
    public class FixtureLiveStreamProgressViewModel
    {
        [DataMember(IsRequired = true, Name = "fixtureId")]
        public string FixtureId { get; set; }

        [DataMember(IsRequired = true, Name = "isSubmitPostGameEditsInProgress")]
        public bool IsSubmitPostGameEditsInProgress { get; set; }

        [DataMember(IsRequired = true, Name = "lastMessageId")]
        public int LastMessageId { get; set; }

        [DataMember(IsRequired = true, Name = "lastAcknowledgedMessageId")]
        public int LastAcknowledgedMessageId { get; set; }
    }
}
