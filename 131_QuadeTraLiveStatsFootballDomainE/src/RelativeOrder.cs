/*
 * Whether something comes before or after another item; Before is default.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events
{
	public enum RelativeOrder
	{
		Before,
		After
	}
}
