/*
 * Immutable possession split over four pitch zones, running from defensive to attacking.
 */
namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Stats
{
    public sealed class ZonesBallPossession
    {
        /// <summary>
        /// Chains to the four-value constructor with every zone at zero.
        /// </summary>
        public ZonesBallPossession(): 
            this(0, 0, 0, 0){}
        
        public ZonesBallPossession(int defensive, int defensiveMidfield, int attackingMidfield, int attacking)
        {
            Defensive = defensive;
            DefensiveMidfield = defensiveMidfield;
            AttackingMidfield = attackingMidfield;
            Attacking = attacking;
        }

        public int Defensive { get; }
        public int DefensiveMidfield { get; }
        public int AttackingMidfield { get; }
        public int Attacking { get; }
    }
}
