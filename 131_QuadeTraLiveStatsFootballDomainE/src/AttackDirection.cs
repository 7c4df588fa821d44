/*
 * Names which way a team attacks; Undefined is the default value.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events
{
	public enum AttackDirection
	{
		Undefined,
		ToRight,
		ToLeft
	}
}
