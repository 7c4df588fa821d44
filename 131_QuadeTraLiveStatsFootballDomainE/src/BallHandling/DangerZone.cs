namespace QuadeTra.LiveStats.Football.Domain.Events.BallHandling
{
    /// <summary>
    /// Pitch band of the ball seen from the team in possession, from its own end to the
    /// opponent's. Unspecified when the team, location or attack direction is not known.
    /// </summary>
    public enum DangerZone
    {
        Unspecified,
        DefensiveThird,
        MidfieldLeft,
        MidfieldRight,
        AttackingThird,

        None = Unspecified,
        Defensive = DefensiveThird,
        DefensiveMidfield = MidfieldLeft,
        OffensiveMidfield = MidfieldRight,
        Offensive = AttackingThird
    }
}
