/*
 * Mid-game coin toss event that records the winning team, the gameset number and optional captain
 * ids for both teams. The full constructor fixes the type to MidGame. The empty constructor leaves
 * every value at its default for deserialization.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CoinToss;

[DataContract]
public class MidGameCoinTossAddedEvent : CoinTossAddedEventBase
{
    [DataMember(Name = "winnerTeamId")]
    public TeamId WinnerTeamId { get; set; }

    [DataMember(Name = "teamOneCaptainId")]
    public long? TeamOneCaptainId { get; set; }

    [DataMember(Name = "teamTwoCaptainId")]
    public long? TeamTwoCaptainId { get; set; }

    public MidGameCoinTossAddedEvent()
    {
    }

    public MidGameCoinTossAddedEvent(
        TeamId winnerTeamId,
        int gamesetNumber,
        long? teamOneCaptainId,
        long? teamTwoCaptainId)
    {
        // Type is not a parameter, so this constructor always marks the toss as MidGame.
        Type = CoinTossType.MidGame;
        WinnerTeamId = winnerTeamId;
        GamesetNumber = gamesetNumber;
        TeamOneCaptainId = teamOneCaptainId;
        TeamTwoCaptainId = teamTwoCaptainId;
    }
}
