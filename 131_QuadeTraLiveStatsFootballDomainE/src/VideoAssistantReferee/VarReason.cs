namespace QuadeTra.LiveStats.Football.Domain.Events.VideoReviews
{
	/// <summary>
	/// The first three are the members of FreeKickReason, in the same order; the rest are what a
	/// review looks at (the hubs' reasons and the VAR risk types).
	/// </summary>
	public enum VarReason
	{
		Foul,
		Offence,
		Offside,
		Unknown,
		Goal,
		Penalty,
		RedCard,
		MistakenIdentity,
		OnsideOffside,
		PlayerExclusionCheck,
		StartOfMovement,
		ContinuationValidity,
		PhysicalAttack
	}
}
