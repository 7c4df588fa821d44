/*
 * Whether a game ended early or was abandoned outright.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
	public enum GameAbandonType
	{
		EarlyEnd,
		Abandon
	}
}
