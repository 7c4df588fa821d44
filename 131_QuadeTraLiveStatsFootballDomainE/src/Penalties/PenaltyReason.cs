/*
 * Why a penalty was given; like FreeKickReason, but without Offside.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties
{
	public enum PenaltyReason
	{
		Foul,
		Offence,
		Handball
	}
}
