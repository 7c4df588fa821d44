/*
 * The body part a goal was scored with; Other covers the rest.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Goals
{
	public enum GoalScoringBodyPart
	{
		RightFoot,
		LeftFoot,
		Head,
		Other
	}
}
