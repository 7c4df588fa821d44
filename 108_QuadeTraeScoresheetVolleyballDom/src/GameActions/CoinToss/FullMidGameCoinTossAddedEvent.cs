using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CoinToss;

/// <summary>
/// Event raised when a full mid-game coin toss is added.
/// </summary>
[DataContract]
public class FullMidGameCoinTossAddedEvent : CoinTossAddedEventBase
{
    /// <summary>
    /// The coin toss data.
    /// </summary>
    [DataMember(Name = "coinToss")]
    public CoinTossContainer CoinToss { get; set; } = null!;

    /// <summary>
    /// Parameterless constructor for serialization.
    /// </summary>
    public FullMidGameCoinTossAddedEvent()
    {
    }

    /// <summary>
    /// Initializes a new instance of the FullMidGameCoinTossAddedEvent class.
    /// </summary>
    /// <param name="gamesetNumber">The gameset number.</param>
    /// <param name="coinToss">The coin toss data.</param>
    public FullMidGameCoinTossAddedEvent(
        int gamesetNumber,
        CoinTossContainer coinToss)
    {
        // The type is always MidGame for this event, whatever the caller wants.
        GamesetNumber = gamesetNumber;
        Type = CoinTossType.MidGame;
        CoinToss = coinToss;
    }
}
