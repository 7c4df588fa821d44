/*
 * Holds a box score as a player list plus a team total, and gives a deep copy of both. Clone
 * relies on each stats type's own Clone, so copies can change without touching the source.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
[KnownType(typeof(BoxScoreMessageStats))]
[KnownType(typeof(BoxScoreMessagePlayerStats))]
[KnownType(typeof(BoxScoreMessageTeamStats))]
public class BoxScoreMessageTotal
{
	[DataMember(Name = "players")]
	public BoxScoreMessagePlayerStats[] Players { get; set; }

	[DataMember(Name = "team")]
	public BoxScoreMessageTeamStats Team { get; set; }

	/// <summary>
	/// Starting with an empty array and a team object means Players.Length in Clone works on a
	/// freshly built instance.
	/// </summary>
	public BoxScoreMessageTotal()
	{
		Players = Array.Empty<BoxScoreMessagePlayerStats>();
		Team = new BoxScoreMessageTeamStats();
	}

	public BoxScoreMessageTotal Clone()
	{
		var clone = (BoxScoreMessageTotal)MemberwiseClone();

		clone.Team = Team?.Clone();
		// The copy gets its own array of the same length; each entry is then cloned, and a null
		// entry stays null.
		clone.Players = new BoxScoreMessagePlayerStats[Players.Length];

		for (var i = 0; i < Players.Length; i++)
		{
			clone.Players[i] = Players[i]?.Clone();
		}

		return clone;
	}
}
