/*
 * Data contract for the progress of storing a fixture's events remotely, with the percentage
 * derived from two sequence numbers.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Models;

[DataContract]
public sealed class RemoteStoreProgress
{
    [DataMember(IsRequired = true, Name = "fixtureId")]
    public string FixtureId { get; set; }

    [DataMember(IsRequired = true, Name = "lastSequenceNumber")]
    public int LastSequenceNumber { get; set; }

    /// <summary>
    /// Integer division truncates. For example, 7 acknowledged of 9 gives 700 / 9 = 77. A
    /// LastSequenceNumber of zero returns 0 instead of dividing by zero.
    /// </summary>
    [DataMember(IsRequired = true, Name = "progressPercent")]
    public int ProgressPercent => LastSequenceNumber == 0 ? 0 : LastAcknowledgedSequenceNumber * 100 / LastSequenceNumber;

    [DataMember(IsRequired = true, Name = "lastAcknowledgedSequenceNumber")]
    public int LastAcknowledgedSequenceNumber { get; set; }
}
