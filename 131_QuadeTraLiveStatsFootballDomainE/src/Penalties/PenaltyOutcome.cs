/*
 * Result of a penalty: shot off target, on target, or goal.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties
{
	public enum PenaltyOutcome
	{
		ShotOff,
		ShotOn,
		Goal
	}
}
