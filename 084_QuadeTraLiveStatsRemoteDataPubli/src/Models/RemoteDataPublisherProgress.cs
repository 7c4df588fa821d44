/*
 * Data contract reporting how far publishing for a fixture has got. The percentage is computed
 * afresh on each read from the two sequence numbers.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Models;

[DataContract]
public sealed class RemoteDataPublisherProgress
{
    [DataMember(IsRequired = true, Name = "fixtureId")]
    public string FixtureId { get; set; }

    [DataMember(IsRequired = true, Name = "lastSequenceNumber")]
    public int LastSequenceNumber { get; set; }

    [DataMember(IsRequired = true, Name = "lastAcknowledgedSequenceNumber")]
    public int LastAcknowledgedSequenceNumber { get; set; }

    [DataMember(IsRequired = true, Name = "progressPercent")]
    public int ProgressPercent => CalculateProgress();

    public RemoteDataPublisherProgress(string fixtureId, int lastSequenceNumber, int lastAcknowledgedSequenceNumber)
    {
        FixtureId = fixtureId;
        LastSequenceNumber = lastSequenceNumber;
        LastAcknowledgedSequenceNumber = lastAcknowledgedSequenceNumber;
    }

    /// <summary>
    /// Computes acknowledged over last, times 100, truncated to an integer: 37 of 40 gives 3700 /
    /// 40 = 92. The long cast keeps the multiplication from overflowing for large numbers. A zero
    /// or negative input gives 0, which also avoids division by zero.
    /// </summary>
    private int CalculateProgress()
    {
        return LastAcknowledgedSequenceNumber > 0 && LastSequenceNumber > 0
            ? (int)((long)LastAcknowledgedSequenceNumber * 100 / LastSequenceNumber)
            : 0;
    }
}
