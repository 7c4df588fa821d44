namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    /// <summary>
    /// Determines type of the scoring shot, see ALTAVEL Official Statistics Manual 2.3.1.1-2.3.1.9
    /// </summary>
    public enum ShotType
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        
        /// <summary>
        /// Dunk (standing dunk or jump dunk)
        /// </summary>
        Dunk,

        /// <summary>
        /// Layup
        /// </summary>
        Layup,

        /// <summary>
        /// Fadeaway
        /// </summary>
        Fadeaway,

        /// <summary>
        /// Tip In
        /// </summary>
        TipIn,

        /// <summary>
        /// JumpShot - see ALTAVEL Official Statistics Manual 2.3.1.1-2.3.1.9
        /// </summary>
        JumpShot,

        /// <summary>
        /// Alley-oop
        /// </summary>
        AlleyOop,

        /// <summary>
        /// Floating jump shot (jumpshot off-dribble)
        /// </summary>
        FloatingJumpShot,

        /// <summary>
        /// Fadeaway jump shot
        /// </summary>
        FadeawayJumpShot,

        /// <summary>
        /// Turnaround jump shot
        /// </summary>
        TurnaroundJumpShot,

        /// <summary>
        /// Step back jump shot
        /// </summary>
        StepBackJumpShot,

        /// <summary>
        /// Pull-up jump shot
        /// </summary>
        PullUpJumpShot,

        /// <summary>
        /// Hook shot
        /// </summary>
        HookShot,
        
        /// <summary>
        /// Driving layup
        /// </summary>
        DrivingLayup
    }
}
