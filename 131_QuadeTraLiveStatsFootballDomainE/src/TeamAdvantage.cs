/*
 * Which side, if either, has home advantage; None is default.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events
{
	public enum TeamAdvantage
	{
		None,
		Home,
		Away
	}
}
