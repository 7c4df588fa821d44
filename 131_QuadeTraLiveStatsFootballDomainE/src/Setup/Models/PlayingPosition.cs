/*
 * Specific field positions, then the broad groups Forward, Defender and Midfielder; Striker is the
 * default.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
	public enum PlayingPosition
	{
		Striker,
		LeftWinger,
		RightWinger,
		LeftForward,
		RightForward,
		CenterAttackingMidfield,
		CenterDefensiveMidfield,
		LeftMidfield,
		RightMidfield,
		CenterMidfield,
		LeftBack,
		RightBack,
		RightWingBack,
		LeftWingBack,
		CenterBack,
		GoalKeeper,
		Forward,
		Defender,
		Midfielder
	}
}
