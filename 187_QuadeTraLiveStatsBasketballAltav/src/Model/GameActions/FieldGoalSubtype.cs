/*
 * Lists the ways a field goal can be described; None comes first, so it is the enum's default
 * value.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public enum FieldGoalSubtype
    {
        None,
        Dunk,
        Layup,
        Fadeaway,
        TipIn,
        JumpShot,
        AlleyOop,
        FloatingJumpShot,
        FadeawayJumpShot,
        TurnaroundJumpShot,
        StepBackJumpShot,
        PullUpJumpShot,
        HookShot,
        DrivingLayup
    }
}
