/*
 * Holds one team's share of possession in each of four pitch zones as whole-number percentages;
 * the parameterless constructor gives all zeros, which the calculator returns when there is no
 * zoned possession time.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.Possession
{
    public class ZonesPossession
    {
        public ZonesPossession() : this(0, 0, 0, 0)
        {
        }

        public ZonesPossession(int defensive, int defensiveMidfield, int attackingMidfield, int attacking)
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
