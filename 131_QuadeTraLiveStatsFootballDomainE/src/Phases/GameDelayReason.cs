namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
	/// <summary>
	/// Reasons a start is delayed; shares some names with interrupt reasons.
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
		Medical
	}
}
