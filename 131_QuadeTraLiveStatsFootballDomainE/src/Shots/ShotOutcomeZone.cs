/*
 * Where a shot finished: six net sections, three woodwork spots and five areas outside the goal.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Shots
{
	public enum ShotOutcomeZone
	{
		GoalNetTopLeft,
		GoalNetTopCenter,
		GoalNetTopRight,
		GoalNetBottomLeft,
		GoalNetBottomCenter,
		GoalNetBottomRight,
		WoodworkLeft,
		WoodworkTop,
		WoodworkRight,
		OutLeft,
		OutLeftTop,
		OutTop,
		OutRightTop,
		OutRight
	}
}
