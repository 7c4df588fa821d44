/*
 * Player limits of a ruleset: court size, libero use, the allowed range of active players and of
 * shirt numbers, whether a captain must be chosen and whether the roster is locked.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;

[DataContract]
public class PlayerRuleset
{
	[DataMember(Name = "playersOnCourt")]
	public int PlayersOnCourt { get; set; }

	[DataMember(Name = "isLiberoEnabled")]
	public bool IsLiberoEnabled { get; set; }

	[DataMember(Name = "minActivePlayers")]
	public int MinActivePlayers { get; set; }

	[DataMember(Name = "maxActivePlayers")]
	public int MaxActivePlayers { get; set; }

	[DataMember(Name = "minPlayerShirtNumber")]
	public int MinPlayerShirtNumber { get; set; }

	[DataMember(Name = "maxPlayerShirtNumber")]
	public int MaxPlayerShirtNumber { get; set; }

	[DataMember(Name = "isCaptainRequired")]
	public bool IsCaptainRequired { get; set; }

	[DataMember(Name = "arePlayersLocked")]
	public bool ArePlayersLocked { get; set; }
}
