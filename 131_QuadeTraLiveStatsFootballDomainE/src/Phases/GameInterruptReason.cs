namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
	/// <summary>
	/// A subset of the delay reasons, for stoppages during play.
	/// </summary>
	public enum GameInterruptReason
	{
		Equipment,
		Venue,
		Weather,
		Spectator,
		Medical
	}
}
