/*
 * Serializable command editing a recorded coin toss action, found by id, by sending a full coin
 * toss container along with whether the user flagged it.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;

[DataContract]
public sealed class EditCoinTossCommand : VolleyballCommand
{
    [DataMember(Name = "actionId")]
    public Guid ActionId { get; set; }

    [DataMember(Name = "coinToss")]
    public CoinTossContainer CoinToss { get; set; }

    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged { get; set; }
}
