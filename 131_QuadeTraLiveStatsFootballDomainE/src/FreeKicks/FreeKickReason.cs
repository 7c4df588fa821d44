/*
 * Why a free kick was awarded; Foul is the default value.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.FreeKicks
{
	public enum FreeKickReason
	{
		Foul,
		Offence,
		Offside,
		Handball
	}
}
