/*
 * Serializable command adding a mid-game coin toss with all its data in one container, unlike
 * AddMidGameCoinTossCommand.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;

[DataContract]
public sealed class AddFullMidGameCoinTossCommand : VolleyballCommand
{
    [DataMember(Name = "coinToss")]
    public CoinTossContainer CoinToss { get; set; }
}
