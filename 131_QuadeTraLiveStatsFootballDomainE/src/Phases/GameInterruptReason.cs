namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
	/// <summary>
	/// A subset of the delay reasons, for stoppages during play, with the drinks break that only
	/// play knows. DrinkBreak is another name of DrinksBreak.
	/// </summary>
	public enum GameInterruptReason
	{
		Equipment,
		Venue,
		Weather,
		Spectator,
		Medical,
		Violence,
		DrinksBreak,

		DrinkBreak = DrinksBreak
	}
}
