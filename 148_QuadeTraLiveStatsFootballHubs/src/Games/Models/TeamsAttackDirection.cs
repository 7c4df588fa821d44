namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{ 
    /// <inheritdoc />
    public class TeamsAttackDirection : TeamsValue<AttackDirection>
    {
        /// <inheritdoc />
        public TeamsAttackDirection(AttackDirection teamOne, AttackDirection teamTwo)
            : base(teamOne, teamTwo)
        { }
    }
}
