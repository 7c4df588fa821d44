/*
 * Identifies one of two teams, or None when no team applies.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events
{
	public enum TeamId
	{
		None,
		TeamOne,
		TeamTwo,
	}
}
