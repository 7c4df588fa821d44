/*
 * Derives yard bounds from field rules, using a scale where 0 is the goal line and negative yards
 * lie inside the end zone. Both the lowest allowed yard and the end zone test use the same
 * furthest end zone yard, one short of the end zone's length.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension
{
    public static class FieldRulesExtensions
    {
        /// <summary>
        /// Example: a 100-yard field with 10-yard end zones and end zone selection allowed gives
        /// 100 + 2 * 9 = 118.
        /// </summary>
        public static int GetTotalAvailableYards(this FieldRules fieldRules)
        {
            var totalYards = fieldRules.FieldLengthYards;
            if (fieldRules.IsEndZoneYardSelectionAllowed)
            {
                // An end zone length of zero or less adds nothing.
                var endZoneLength = fieldRules.EndZoneLengthYards > 0
                    ? fieldRules.EndZoneLengthYards - 1
                    : 0;

                totalYards += 2 * endZoneLength;
            }

            return totalYards;
        }

        /// <summary>
        /// Example: a 10-yard end zone gives -9; when selection is not allowed, the result is 0.
        /// </summary>
        public static int GetMinimumAllowedYard(this FieldRules fieldRules)
        {
            var endZoneYards = fieldRules.EndZoneLengthYards;
            if (!fieldRules.IsEndZoneYardSelectionAllowed || endZoneYards <= 0)
            {
                return 0;
            }
            var furthestEndZoneYard = GetFurthestEndZoneYard(endZoneYards);
            return furthestEndZoneYard;
        }

        /// <summary>
        /// Ignores IsEndZoneYardSelectionAllowed; with a 10-yard end zone, only -9 through -1 are
        /// inside, and 0 is not.
        /// </summary>
        public static bool AreYardsInEndZone(this FieldRules fieldRules, int yards)
        {
            var endZoneYards = fieldRules.EndZoneLengthYards;
            var furthestEndZoneYard = GetFurthestEndZoneYard(endZoneYards);
            var isSmaller = yards < 0;
            var isInsideEndZone = yards >= furthestEndZoneYard;

            return isSmaller && isInsideEndZone;
        }

        private static int GetFurthestEndZoneYard(int endZoneLengthYards)
        {
            return -endZoneLengthYards + 1;
        }
    }
}
