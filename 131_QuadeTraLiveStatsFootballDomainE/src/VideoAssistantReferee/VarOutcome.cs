namespace QuadeTra.LiveStats.Football.Domain.Events.VideoReviews
{
	/// <summary>
	/// Whether the reviewed decision was kept or reversed, or the review led to a new action or to
	/// none (also when it could not be checked).
	/// </summary>
	public enum VarOutcome
	{
		ActionStands,
		ActionOverturned,
		NewAction,
		NoAction
	}
}
