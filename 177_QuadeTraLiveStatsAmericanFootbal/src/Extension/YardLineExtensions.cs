using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension
{
    public static class YardLineExtensions
    {
        /// <summary>
        /// Adds yard to a yardline based on current YardLine and offence team,
        /// use this to calculate for penalties.
        /// </summary>
        /// <param name="yardLine">the YardLine to add yards to</param>
        /// <param name="yardsToAdd">negative number will decrease yards and positive number will add yards</param>
        /// <param name="offenseTeam">offense team in current play</param>
        /// <param name="fieldRules">field rule of the formationType</param>
        /// <returns>updated yardline with added/deducted yards assigned to correct team</returns>
        public static YardLine AddYards(this YardLine yardLine, int yardsToAdd, TeamId offenseTeam, FieldRules fieldRules)
        {
            Guard.ArgumentNotNull(yardLine, nameof(yardLine));
            var centerLineYards = fieldRules.CenterLineYards;
            // Yards are measured from the owning team's goal line, so a valid yard line never goes
            // past the center line.
            Guard.ArgumentLowerOrEqual(yardLine.Yards, centerLineYards, nameof(yardLine));
            var addedYards = yardLine.TeamId == offenseTeam
                ? yardLine.Yards + yardsToAdd
                : yardLine.Yards - yardsToAdd;
            // If the result stays on the same half, it is clamped up to the minimum allowed yard,
            // so a loss can never go deeper than the end-zone limit.
            if (addedYards <= centerLineYards)
            {
                var minimumAllowedYard = fieldRules.GetMinimumAllowedYard();
                addedYards = addedYards > minimumAllowedYard ? addedYards : minimumAllowedYard;
                return new YardLine(yardLine.TeamId, addedYards);
            }

            // Past the center line the position is mirrored onto the opponent's half. Example:
            // 100-yard field, own 45 plus 10 gives 55 > 50, and 100 - 45 - 10 = 45 on the other
            // team's side.
            var virtualYardLine = fieldRules.FieldLengthYards - yardLine.Yards;
            addedYards = yardsToAdd >= 0
                ? virtualYardLine - yardsToAdd
                : virtualYardLine + yardsToAdd;

            return new YardLine(yardLine.TeamId.GetOppositeTeam(), addedYards);
        }

        public static YardLine AddYards(this YardLine yardLine, YardDifference yardDifference, FieldRules fieldRules)
        {
            Guard.ArgumentNotNull(yardLine, nameof(yardLine));
            Guard.ArgumentNotNull(yardDifference, nameof(yardDifference));
            
            var centerLineYards = fieldRules.CenterLineYards;
            Guard.ArgumentLowerOrEqual(yardLine.Yards, centerLineYards, nameof(yardLine));
            var totalYards = fieldRules.GetTotalAvailableYards();
            // Differences bigger than the whole selectable field are rejected before any
            // arithmetic.
            Guard.ArgumentWithinRange(yardDifference.Yards, -totalYards, totalYards, nameof(yardDifference));

            // Moving toward this team's own end zone lowers its yard value, so the sign flips.
            var addedYards = yardDifference.TowardEndZone == yardLine.TeamId
                ? -yardDifference.Yards
                : yardDifference.Yards;
            
            var actualYardLineValue = yardLine.Yards + addedYards;
            var minimumAllowedYard = fieldRules.GetMinimumAllowedYard();
            
            var newYardLine = actualYardLineValue > centerLineYards
                ? new YardLine(yardLine.TeamId.GetOppositeTeam(), fieldRules.FieldLengthYards - actualYardLineValue)
                : new YardLine(yardLine.TeamId, actualYardLineValue);

            // Any result below the minimum or still past the center after mirroring throws
            // OverflowException instead of clamping like the other overload.
            if (newYardLine.Yards < minimumAllowedYard || newYardLine.Yards > centerLineYards)
            {
                throw new OverflowException();
            }

            return newYardLine;
        }

        /// <summary>
        /// The arguments are swapped, so the result is the distance from end to start measured by
        /// GetYardDistance.
        /// </summary>
        public static int GetDistanceOrDefault(this YardLine start, YardLine end, TeamId playTeamId, FieldRules fieldRules)
        {
            return end.GetYardDistance(start, playTeamId, fieldRules);
        }

        public static int GetYardDistance(this YardLine fromYardLine, YardLine toYardLine, TeamId offenseTeam, FieldRules fieldRules)
        {
            // A missing yard line gives a distance of 0 instead of throwing.
            if (fromYardLine == null || toYardLine == null)
            {
                return 0;
            }

            if (fromYardLine.TeamId != toYardLine.TeamId)
            {
                // On opposite halves the distance is the field length minus both yard values.
                // Example: own 30 to opponent 40 on a 100-yard field is 30; the sign depends on
                // which side the offense owns.
                var sum = fieldRules.FieldLengthYards - fromYardLine.Yards - toYardLine.Yards;
                if (fromYardLine.TeamId != offenseTeam)
                {
                    return sum;
                }
                
                return -1 * sum;
            }

            if (fromYardLine.TeamId == offenseTeam)
            {
                return fromYardLine.Yards - toYardLine.Yards;
            }
            
            return toYardLine.Yards - fromYardLine.Yards;
        }

        public static bool IsBetween(this YardLine yardLine, YardLine lowerYardLine, YardLine upperYardLine, TeamId offenseTeam, FieldRules fieldRules)
        {
            // Bounds are inclusive, and greater means further along the offense's direction as
            // defined by IsGreater.
            return lowerYardLine.IsGreaterOrEqual(yardLine, offenseTeam, fieldRules) &&
                   yardLine.IsGreaterOrEqual(upperYardLine, offenseTeam, fieldRules);
        }

        public static bool IsGreaterOrEqual(this YardLine yardLine, YardLine otherYardLine, TeamId offenseTeam, FieldRules fieldRules)
        {
            Guard.ArgumentNotNull(yardLine, nameof(yardLine));
            Guard.ArgumentNotNull(otherYardLine, nameof(otherYardLine));

            return (IsEqual(yardLine, otherYardLine, fieldRules) || IsGreater(yardLine, otherYardLine, offenseTeam, fieldRules));
        }

        public static bool IsEqual(this YardLine yardLine, YardLine otherYardLine, FieldRules fieldRules)
        {
            // The center line belongs to both teams, so two lines at the center count as equal
            // even if their team ids differ.
            return AreBothLinesAtCenter(yardLine, otherYardLine, fieldRules.CenterLineYards) || yardLine == otherYardLine;
        }

        public static bool IsGreater(this YardLine yardLine, YardLine otherYardLine, TeamId offenseTeam, FieldRules fieldRules)
        {
            Guard.ArgumentNotNull(yardLine, nameof(yardLine));
            Guard.ArgumentNotNull(otherYardLine, nameof(otherYardLine));

            // On a single half the order depends on whether that half belongs to the offense: on
            // the defense's side a smaller yard value is further.
            if (yardLine.TeamId == otherYardLine.TeamId)
            {
                if (yardLine.TeamId != offenseTeam)
                {
                    return otherYardLine.Yards > yardLine.Yards;
                }

                return yardLine.Yards > otherYardLine.Yards;
            }

            // Across halves, a line on the defense's half is greater than one on the offense's
            // half, unless both sit at the center.
            return !AreBothLinesAtCenter(yardLine, otherYardLine, fieldRules.CenterLineYards)
                   && yardLine.TeamId != offenseTeam && otherYardLine.TeamId == offenseTeam;
        }
        
        public static int YardsToEndZone(this YardLine yardLine, TeamId endZone, FieldRules fieldRules)
        {
            Guard.ArgumentNotNull(yardLine, nameof(yardLine));
            // A yard line in the given team's half is already its distance to that team's goal;
            // otherwise it is mirrored over the field length.
            return yardLine.TeamId != endZone
                ? fieldRules.FieldLengthYards - yardLine.Yards
                : yardLine.Yards;
        }
        
        /// <summary>
        /// Adds yards to a yardline based on Rule 12 Section 1 Article 7 - Maximum Yardage,
        /// use this instead of AddYards for penalties.
        /// </summary>
        /// <param name="yardLine">Current YardLine</param>
        /// <param name="penaltyYards">Original yardlines assigned to penalty</param>
        /// <param name="offensiveTeamId">offensive teamId in the play</param>
        /// <param name="fieldRules">Field rules</param>
        /// <returns>updated YardLine with N yards added/deducted account for the maximum yards rule</returns>
        public static YardLine AddPenaltyYardsCapped(this YardLine yardLine, YardDifference penaltyYards, TeamId offensiveTeamId, FieldRules fieldRules)
        {
            var yardsAddedToEnforcement =
                CalculatePenaltyYardsCapped(yardLine, penaltyYards.Yards, penaltyYards.TowardEndZone, offensiveTeamId, null, fieldRules);
            // The capped yards are applied toward the team opposite the one the penalty moves
            // toward, matching AddYards' direction convention.
            return yardLine.AddYards(yardsAddedToEnforcement, penaltyYards.TowardEndZone.GetOppositeTeam(), fieldRules);
        }

        /// <summary>
        /// Calculate total yards assigned to a penalty based on Rule 12 Section 1 Article 7 - Maximum Yardage,
        /// use this for umpire's entry.
        /// </summary>
        /// <param name="enforcementYardLine">Enforcement YardLine</param>
        /// <param name="penaltyYards">Original yardlines assigned to penalty</param>
        /// <param name="penaltyTeam">teamId that request the penalty</param>
        /// <param name="offensiveTeamId">offensive teamId in the play</param>
        /// <param name="penaltySpot">penalty spot</param>
        /// <param name="fieldRules">Field rules</param>
        /// <returns>yardlines that will apply to enforcementYardLine according to Max Yards rule</returns>
        public static int CalculatePenaltyYardsCapped(this YardLine enforcementYardLine, int penaltyYards, TeamId penaltyTeam, TeamId offensiveTeamId, YardLine penaltySpot, FieldRules fieldRules)
        {
            var enforcementCloserToEndzone = enforcementYardLine.YardsToEndZone(penaltyTeam, fieldRules);
            // At the goal line or one yard from it, no penalty yards are applied.
            var inOwnEndzone = enforcementCloserToEndzone <= 1;
            
            if (inOwnEndzone) return 0;
            
            var isEnforcementAtPenaltySpot = penaltySpot == new YardLine(offensiveTeamId, 0) && // Falsestart is a special case, within the same endzone, penalty spot is at offensive own goal line, instead of line of scrimmage
                                             enforcementCloserToEndzone < penaltyYards;
            
            // When the penalty spot is the offense's own goal line and the penalty is longer than
            // the room left, the whole remaining distance is returned.
            if (isEnforcementAtPenaltySpot) return enforcementCloserToEndzone; 
            
            // Example: 15-yard penalty from the 9 gives 4.5 ≤ 15, so it rounds to 4 if the penalty
            // team is the offense and to 5 otherwise.
            var halfOfRemainingYards =  enforcementCloserToEndzone/2.0;
            
            if (halfOfRemainingYards <= penaltyYards)
            {
                var roundedHalfRemainingYards = offensiveTeamId == penaltyTeam ? 
                    (int)Math.Floor(halfOfRemainingYards) :  (int) Math.Ceiling(halfOfRemainingYards);
                
                return roundedHalfRemainingYards;
            }
            return penaltyYards;
        }

        private static bool AreBothLinesAtCenter(YardLine firstYardLine, YardLine secondYardLine, int centerLineYard)
        {
            return firstYardLine?.Yards == centerLineYard && secondYardLine?.Yards == centerLineYard;
        }
    }
}
