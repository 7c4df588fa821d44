/*
 * Shot techniques recorded on the shot attributes, from dunks and layups to jump shot variants and
 * a wrong-basket entry. Unknown is zero, the default.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Shots
{
    public enum ShotType
    {
        Unknown,
        Dunk,
        Layup,
        Fadeaway,
        TipInDunk,
        TipInLayup,
        JumpShot,
        AlleyOop,
        DrivingLayup,
        HookShot,
        FloatingJumpShot,
        StepbackJumpShot,
        PullupJumpShot,
        TurnaroundJumpShot,
        WrongBasket,
        ReverseLayup,
        EuroStep,
        AlleyOopDunk
    }
}
