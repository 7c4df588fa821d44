namespace QuadeTra.LiveStats.Football.Domain.Events.VideoReviews
{
	/// <summary>
	/// Same members as FreeKickReason, in the same order.
	/// </summary>
	public enum VarReason
	{
		Foul,
		Offence,
		Offside
	}
}
