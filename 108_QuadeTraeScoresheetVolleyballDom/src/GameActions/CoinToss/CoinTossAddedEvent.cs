/*
 * Coin toss event carrying the toss type and gameset number inherited from CoinTossAddedEventBase,
 * plus an optional captain id for each team. The four-argument constructor fills all four values.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CoinToss;

[DataContract]
public class CoinTossAddedEvent : CoinTossAddedEventBase
{
    /// <summary>
    /// Nullable, and the constructor stores null unchanged.
    /// </summary>
    [DataMember(Name = "teamOneCaptainId")]
    public long? TeamOneCaptainId { get; set; }

    [DataMember(Name = "teamTwoCaptainId")]
    public long? TeamTwoCaptainId { get; set; }

    public CoinTossAddedEvent()
    {
    }

    public CoinTossAddedEvent(CoinTossType type, int gamesetNumber, long? teamOneCaptainId, long? teamTwoCaptainId)
    {
        Type = type;
        GamesetNumber = gamesetNumber;
        TeamOneCaptainId = teamOneCaptainId;
        TeamTwoCaptainId = teamTwoCaptainId;
    }
}
