namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
	/// <summary>
	/// Reasons a start is delayed; shares some names with interrupt reasons. OfficialsLate is
	/// another name of Officials.
	/// </summary>
	public enum GameDelayReason
	{
		PreviousGame,
		TeamLate,
		Early,
		Equipment,
		Venue,
		Weather,
		Spectator,
		Medical,
		Officials,
		Violence,

		OfficialsLate = Officials
	}
}
