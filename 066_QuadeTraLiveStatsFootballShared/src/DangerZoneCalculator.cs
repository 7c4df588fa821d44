/*
 * Maps a pitch location to one of four zones along the attack axis, measured from the side of the
 * team in possession. The public method returns Unspecified when the team, location or attack
 * direction is missing. Otherwise the private overload mirrors x for a team attacking to the left
 * and buckets it into quarters of 25.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.BallHandling;

namespace QuadeTra.LiveStats.Football.Shared
{
    public class DangerZoneCalculator
    {
        private readonly DangerZone[] orderedDangerZones =
        {
            DangerZone.DefensiveThird, DangerZone.MidfieldLeft, DangerZone.MidfieldRight, DangerZone.AttackingThird
        };

        public DangerZone GetDangerZone(Location location, TeamId teamInPossession, AttackDirection teamsAttackDirection)
        {
            if (teamInPossession == TeamId.None || location is null || teamsAttackDirection == AttackDirection.Undefined)
            {
                return DangerZone.Unspecified;
            }

            return GetDangerZone(location, teamsAttackDirection);
        }

        private DangerZone GetDangerZone(Location location, AttackDirection attackDirection) {
            var x = location.X;
            if (attackDirection == AttackDirection.ToLeft)
            {
                // Mirroring makes a higher x always mean closer to the attacked goal, so x = 10
                // attacking left becomes 90 and falls in AttackingThird.
                x = 100 - x;
            }

            var orderedZoneIndex = x / 25;
            // Clamping keeps x = 100 (index 4) in AttackingThird instead of past the array's end.
            return orderedDangerZones[Math.Min(orderedZoneIndex, orderedDangerZones.Length - 1)];
        }
    }
}
