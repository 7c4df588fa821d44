using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CoinToss;

/// <summary>
/// Event raised when a coin toss is edited.
/// </summary>
[DataContract]
public class CoinTossEditedEvent : ActionEditedEventBase
{
    /// <summary>
    /// The new coin toss data replacing the old one.
    /// </summary>
    [DataMember(Name = "coinToss")]
    public CoinTossContainer CoinToss { get; set; } = null!;

    /// <summary>
    /// Parameterless constructor for serialization.
    /// </summary>
    public CoinTossEditedEvent()
    {
    }

    /// <summary>
    /// Initializes a new instance with the specified coin toss and user flag status.
    /// </summary>
    public CoinTossEditedEvent(CoinTossContainer coinToss, bool isUserFlagged)
    {
        // The whole container replaces the previous coin toss data.
        CoinToss = coinToss;
        // Set directly on the base property instead of through a base constructor.
        IsUserFlagged = isUserFlagged;
    }
}
