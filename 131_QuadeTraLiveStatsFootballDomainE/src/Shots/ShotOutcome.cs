/*
 * Where a shot ended: off target, on target or blocked.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Shots
{
	public enum ShotOutcome
	{
		OffTarget,
		OnTarget,
		Blocked
	}
}
