namespace QuadeTra.LiveStats.Basketball.Domain
{
    /// <summary>
    /// These values line up with the shot subtypes 0 to 6 in ActionSubtype.
    /// </summary>
    public enum ShotType
    {
        None = 0,
        Dunk = 1,  // a dunk goal cannot be a steal (2), assist or block (2)
        Layup = 2,
        Fadeaway = 3,
        TipIn = 4,
        JumpShot = 5,
        AlleyOop = 6,
        FloatingJumpShot = 7,
        FadeawayJumpShot = 8,
        TurnaroundJumpShot = 9,
        StepBackJumpShot = 10,
        PullUpJumpShot = 11,
        HookShot = 12,
        DrivingLayup = 13,
        WrongBasket = 14
    }
}
