/*
 * Suggests how many free throws a foul should give under the FIBA rule set and lists which foul
 * subtypes can lead to free throws. GetFreeThrowCount checks the foul's subtype against a fixed
 * chain of cases, and the first case that matches decides the result. Shooting-type fouls also
 * look at the previous field goal and at the foul's field location. Subtypes that no case matches
 * fall back to the team-foul count held on the inherited Team1 and Team2 scoreboards.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Core;
using static QuadeTra.LiveStats.Basketball.DataContracts.Extensions;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public sealed class FibaFreeThrowSuggestionCalculator : FreeThrowSuggestionCalculator
    {
        /// <summary>
        /// Subtypes that can be followed by free throws. The same array instance is returned on
        /// every call, so a caller that changes it changes what later callers get.
        /// </summary>
        private readonly FoulSubtype[] _foulSubtypesFollowedByFreeThrow =
        {
            FoulSubtype.BenchTechnical,
            FoulSubtype.BenchTechnicalCategory1,

            FoulSubtype.CoachDisqualifying,

            FoulSubtype.CoachTechnical,

            FoulSubtype.CoachTechnicalCategory1,

            FoulSubtype.Disqualifying,
            FoulSubtype.DisqualifyingShooting,

            FoulSubtype.Shooting,

            FoulSubtype.Technical,
            FoulSubtype.TechnicalLifting,
            FoulSubtype.Unsportsmanlike,
            FoulSubtype.UnsportsmanlikeShooting,
            FoulSubtype.ThrowIn,

            FoulSubtype.TechnicalCategory1,
            FoulSubtype.TechnicalCategory2,

            FoulSubtype.Flagrant,
            FoulSubtype.FlagrantShooting,
            FoulSubtype.Disruptive,
            FoulSubtype.DisruptiveShooting
        };
        /// <summary>
        /// Returns the prompt flag and count. Only NonShooting reads isTeamInBonus; the
        /// fall-through cases read the scoreboard team-foul count instead. Every branch returns a
        /// non-null count.
        /// </summary>
        public override AwardedFreeThrowsModel GetFreeThrowCount(FoulViewModel foul, FieldGoalViewModel previousFieldGoal, bool isTeamInBonus)
        {
            // TechnicalLifting is handled here together with the shooting subtypes, so it follows
            // the same field-goal and location rules.
            if (foul.Subtype.In(FoulSubtype.Shooting, FoulSubtype.UnsportsmanlikeShooting,
                FoulSubtype.DisqualifyingShooting, FoulSubtype.TechnicalLifting, FoulSubtype.FlagrantShooting, FoulSubtype.DisruptiveShooting))
            {
                // An and-one: the opponent of the fouling team scored the field goal just before
                // the foul, so one free throw is awarded no matter where the shot was taken.
                if (previousFieldGoal != null && previousFieldGoal.TeamId == foul.TeamId.Opponent() && previousFieldGoal.Succeeded)
                {
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrows.One);
                }
                // With no location the shot value is unknown, so the user is still prompted but no
                // count is suggested.
                if (foul.FieldLocation == null)
                {
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrows.None);
                }
                // Any location that is not a three-point zone gives two. For example, a missed
                // three-point attempt that was fouled reaches this check with Three and falls
                // through to award three.
                if (foul.FieldLocation.ScoringPoints != ScoringPointsDto.Three)
                {
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
                }

                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Three);
            }

            if (foul.Subtype is FoulSubtype.BenchTechnical or FoulSubtype.CoachTechnical)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.One);
            }

            if (foul.Subtype is FoulSubtype.Flagrant or FoulSubtype.Disruptive)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
            }

            if (foul.Subtype == FoulSubtype.Unsportsmanlike)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
            }

            if (foul.Subtype == FoulSubtype.Disqualifying)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
            }

            // Without the bonus, a non-shooting foul gives no free throws and no prompt. In the
            // bonus it gives two.
            if (foul.Subtype == FoulSubtype.NonShooting)
            {
                if (!isTeamInBonus)
                {
                    return new AwardedFreeThrowsModel(false, AwardedFreeThrows.None);
                }

                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
            }

            if (foul.Subtype is FoulSubtype.Technical or FoulSubtype.TechnicalCategory1 or FoulSubtype.TechnicalCategory2 or FoulSubtype.BenchTechnicalCategory1 or FoulSubtype.CoachTechnicalCategory1)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.One);
            }

            if (foul.Subtype == FoulSubtype.ThrowIn)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.One);
            }

            // Offensive and double fouls never give free throws.
            if (foul.Subtype.In(FoulSubtype.Offensive, FoulSubtype.Double))
            {
                return new AwardedFreeThrowsModel(false, AwardedFreeThrows.None);
            }

            if (foul.Subtype == FoulSubtype.CoachDisqualifying)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
            }

            // Fall-through for subtypes not handled above. The foul count must be strictly greater
            // than the threshold, so a count equal to NumberOfTeamFoulsBeforeBonus still gives
            // nothing. For example, with a threshold of 4, a count of 5 gives two free throws.
            if (foul.TeamId == TeamIdDto.Team1 && Team1.Scoreboard.TeamFoulsCount > NumberOfTeamFoulsBeforeBonus)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
            }

            if (foul.TeamId == TeamIdDto.Team2 && Team2.Scoreboard.TeamFoulsCount > NumberOfTeamFoulsBeforeBonus)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
            }

            // Any subtype that reaches here without the bonus on the scoreboard gives no free
            // throws and no prompt.
            return new AwardedFreeThrowsModel(false, AwardedFreeThrows.None);
        }

        /// <summary>
        /// Exposes the fixed subtype list above.
        /// </summary>
        public override FoulSubtype[] GetFoulSubtypesFollowedByFreeThrow()
        {
            return _foulSubtypesFollowedByFreeThrow;
        }
    }
}
