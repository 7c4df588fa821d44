/*
 * Kinds of phase, including the states before kickoff and after completion.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
	public enum PhaseType
	{
		Regular,
		ExtraTime,
		Shootout,
		PreKickOff,
		GameCompleted
	}
}
