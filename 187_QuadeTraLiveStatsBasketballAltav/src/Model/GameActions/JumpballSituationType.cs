/*
 * Names the situations that lead to a jump ball; HeldBall is the default value.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public enum JumpballSituationType
    {
        HeldBall,
        LodgedBall,
        ContestedRebound,
        OutOfBoundsRebound,
        OutOfBoundsLooseBall
    }
}
