/*
 * Six goal mouth areas: a top row and a bottom row of three.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Goals
{
	public enum GoalNetSection
	{
		TopLeft,
		TopCenter,
		TopRight,
		BottomLeft,
		BottomCenter,
		BottomRight
	}
}
