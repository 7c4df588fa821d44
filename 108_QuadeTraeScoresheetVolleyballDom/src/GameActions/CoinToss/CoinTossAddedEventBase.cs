/*
 * Shared base for coin-toss-added events. It holds the toss type and the gameset number, which
 * subclass constructors set. It also exposes the inherited event time, sequence number and
 * metadata through IGameProceedEvent.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CoinToss;

public abstract class CoinTossAddedEventBase : VolleyballEvent, IGameProceedEvent
{
    [DataMember(Name = "type")]
    public CoinTossType Type { get; set; }

    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    protected CoinTossAddedEventBase()
    {
    }

    /// <summary>
    /// Forwards to the inherited member, so the interface view and the class read and write one
    /// shared value.
    /// </summary>
    System.DateTime IGameProceedEvent.UtcEventTime { get { return base.UtcEventTime; } set { base.UtcEventTime = value; } }
    int IGameProceedEvent.SequenceNo { get { return base.SequenceNo; } set { base.SequenceNo = value; } }
    EventMetadata IGameProceedEvent.Metadata { get { return base.Metadata; } set { base.Metadata = value; } }
}
