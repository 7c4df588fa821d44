namespace QuadeTra.LiveStats.Football.Domain.Events.VideoReviews
{
	/// <summary>
	/// Whether the reviewed decision was kept or reversed.
	/// </summary>
	public enum VarOutcome
	{
		ActionStands,
		ActionOverturned
	}
}
