/*
 * Maps a pitch x coordinate to one of four zones relative to the team's attack direction. For
 * ToLeft it mirrors x, so higher values always lie nearer the goal being attacked, then buckets x
 * into quarters. Unspecified is returned for no team, no location or an undefined direction.
 */
using System;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.BallHandling;

namespace QuadeTra.LiveStats.Football.Aggregators.PitchState
{
    public class DangerZoneCalculator
    {
        private readonly DangerZone[] orderedDangerZones = { DangerZone.DefensiveThird, DangerZone.MidfieldLeft, DangerZone.MidfieldRight, DangerZone.AttackingThird };

        public DangerZone GetDangerZone(Location location, TeamId teamInPossession, AttackDirection teamsAttackDirection)
        {
            if (teamInPossession == TeamId.None || location == null || teamsAttackDirection == AttackDirection.Undefined)
                return DangerZone.Unspecified;
            return GetDangerZone(location, teamsAttackDirection);
        }

        public DangerZone GetOffensiveDangerZone(TeamId teamInPossession, AttackDirection teamsAttackDirection)
        {
            if (teamInPossession == TeamId.None || teamsAttackDirection == AttackDirection.Undefined)
                return DangerZone.Unspecified;

            // Both choices become x = 100 after mirroring, giving index 99 / 25 = 3, which is
            // AttackingThird.
            var location = teamsAttackDirection == AttackDirection.ToLeft ? new Location(0, 0) : new Location(100, 0);

            return GetDangerZone(location, teamsAttackDirection);
        }

        private DangerZone GetDangerZone(Location location, AttackDirection attackDirection)
        {
            var x = location.X;
            if (attackDirection == AttackDirection.ToLeft)
            {
                x = 100 - x;
            }

            // Integer division means x 1 to 25 gives 0 and 26 gives 1. An x of 0 gives -1 / 25 =
            // 0, and x above 100 is capped at index 3 by Math.Min.
            var dangerZoneIndex = (x - 1) / 25; // 0,1,2,3

            return orderedDangerZones[Math.Min(dangerZoneIndex, orderedDangerZones.Length - 1)];
        }
    }
}
