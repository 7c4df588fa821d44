/*
 * Applies FIBA-style foul rules for one match: it decides how many free throws a foul awards,
 * keeps each team's capped and total foul counts in step as fouls are added or removed, and
 * re-checks whether the fouling player has fouled out. Initialize must run first, because the
 * personal-foul limit and the bonus threshold are read from fields it fills. The add and remove
 * paths share the same steps: they adjust the player's count, rebuild the player's fouled-out
 * state from the full foul list, mark the team for notification and update the scoreboard
 * counters.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.FoulTracking
{
    public class FibaFoulTracker : FoulTrackerBase
    {
        /// <summary>
        /// Every foul subtype that GetFreeThrowCount can answer with a true first argument, except
        /// NonShooting, whose free throws depend on the bonus.
        /// </summary>
        private readonly FoulSubtype[] foulSubtypesFollowedByFreeThrow = 
        {
            FoulSubtype.BenchTechnical,
            FoulSubtype.CoachDisqualifying,
            FoulSubtype.CoachTechnical,
            FoulSubtype.Disqualifying,
            FoulSubtype.DisqualifyingShooting,
            FoulSubtype.Shooting,
            FoulSubtype.Technical,
            FoulSubtype.Unsportsmanlike,
            FoulSubtype.UnsportsmanlikeShooting,
        };

        /// <summary>
        /// Both thresholds stay zero until Initialize copies them from the game rules.
        /// </summary>
        private int numberOfAllowedPersonalFouls;
        private int numberOfTeamFoulsBeforeBonus;

        public override AwardedFreeThrowsModel GetFreeThrowCount(
            FoulViewModel foul,
            FieldGoalViewModel previousFieldGoal)
        {
            // The team is in the bonus only once its count is strictly above the threshold; with a
            // threshold of 4, the fifth foul puts it in the bonus.
            var isInBonus = GetTeam(foul.TeamId).Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeBonus;

            if (foul.Subtype.In(FoulSubtype.Shooting, FoulSubtype.UnsportsmanlikeShooting, FoulSubtype.DisqualifyingShooting))
            {
                // A made field goal by the opponent of the fouling team, just before the shooting
                // foul, means the basket counts and one extra shot follows.
                if (previousFieldGoal != null &&
                    previousFieldGoal.TeamId == foul.TeamId.Opponent() &&
                    previousFieldGoal.Succeeded)
                {
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrows.One);
                }

                // Without a recorded shot location the point value can't be told, so no free
                // throws are awarded, though the first argument is still true.
                if (foul.FieldLocation == null)
                {
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrows.None);
                }

                // Any location that isn't worth three points, two included, awards two free
                // throws.
                return foul.FieldLocation.ScoringPoints != ScoringPointsDto.Three
                    ? new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two)
                    : new AwardedFreeThrowsModel(true, AwardedFreeThrows.Three);
            }
            
            if (foul.Subtype == FoulSubtype.Unsportsmanlike)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
            }

            if (foul.Subtype == FoulSubtype.Disqualifying)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
            }

            // A non-shooting foul awards two free throws only in the bonus and otherwise returns
            // the same result as an offensive foul.
            if (foul.Subtype == FoulSubtype.NonShooting)
            {
                return isInBonus
                    ? new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two)
                    : new AwardedFreeThrowsModel(false, AwardedFreeThrows.None);
            }

            if (foul.Subtype == FoulSubtype.Technical || foul.Subtype == FoulSubtype.CoachTechnical || foul.Subtype == FoulSubtype.BenchTechnical)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.One);
            }

            if (foul.Subtype == FoulSubtype.Offensive)
            {
                return new AwardedFreeThrowsModel(false, AwardedFreeThrows.None);
            }

            if (foul.Subtype == FoulSubtype.CoachDisqualifying)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
            }
            
            // Subtypes not handled above fall back to no free throws with a false first argument.
            return new AwardedFreeThrowsModel(false, AwardedFreeThrows.None);
        }

        public override void Initialize(GameRulesInfoDto gameRules, GenderDto matchGender)
        {
            numberOfAllowedPersonalFouls = gameRules.NumberOfAllowedPersonalFouls;
            numberOfTeamFoulsBeforeBonus = gameRules.NumberOfTeamFoulsBeforeBonus;
        }

        /// <summary>
        /// Returns the field's array instance itself, not a copy.
        /// </summary>
        public override FoulSubtype[] GetFoulSubtypesFollowedByFreeThrow()
        {
            return foulSubtypesFollowedByFreeThrow;
        }

        /// <summary>
        /// Returns false only for bench or coach fouls with no player, which leave every counter
        /// untouched.
        /// </summary>
        protected override bool RecalculateFoulsAdded(
            FoulViewModel foul,
            GameTimeViewModel gameTime,
            ref int teamsToNotify,
            List<FoulContainerViewModel> fouls)
        {
            var teamScoreboard = GetTeam(foul.TeamId).Scoreboard;

            if (foul.Player != null)
            {
                foul.Player.AddFoul();
                // Must run after AddFoul so that the fouled-out check sees the new personal count.
                ApplyEjectionRules(foul, fouls);

                // TeamId's integer value is ORed into the flag set, so adds for both teams in one
                // pass accumulate.
                teamsToNotify |= (int) foul.TeamId;

                // Player fouls change the team counters only when they fall in the current period,
                // matched on both number and overtime flag.
                if (foul.InGameTime.Period.Number == gameTime.Period.Number && foul.InGameTime.Period.IsOvertime == gameTime.Period.IsOvertime)
                {
                    // TeamFoulsCount stops one above the bonus threshold while TotalTeamFoulsCount
                    // keeps rising; with a threshold of 4, six fouls leave 5 and 6.
                    if (teamScoreboard.TeamFoulsCount < teamScoreboard.TeamFoulsCountBeforeBonus + 1)
                    {
                        teamScoreboard.TeamFoulsCount++;
                    }

                    teamScoreboard.TotalTeamFoulsCount++;
                }

                return true;
            }

            switch (foul.Subtype)
            {
                case FoulSubtype.BenchTechnical:
                case FoulSubtype.CoachTechnical:
                case FoulSubtype.CoachDisqualifying:
                    return false;

                default:
                    // Unlike the player path, a team foul with no player is counted whatever
                    // period it was in, and it doesn't mark the team for notification.
                    if (teamScoreboard.TeamFoulsCount < teamScoreboard.TeamFoulsCountBeforeBonus + 1)
                    {
                        teamScoreboard.TeamFoulsCount++;
                    }

                    teamScoreboard.TotalTeamFoulsCount++;
                    break;
            }

            return true;
        }

        protected override bool RecalculateFoulsRemoved(
            FoulViewModel foul,
            GameTimeViewModel gameTime,
            ref int teamsToNotify,
            List<FoulContainerViewModel> fouls)
        {
            var teamScoreboard = GetTeam(foul.TeamId).Scoreboard;

            if (foul.Player != null)
            {
                // Removing the foul before ApplyEjectionRules lets an ejection be lifted when the
                // count drops below the limit.
                foul.Player.RemoveFoul();
                ApplyEjectionRules(foul, fouls);

                teamsToNotify |= (int) foul.TeamId;
                if (foul.InGameTime.Period.Number == gameTime.Period.Number && foul.InGameTime.Period.IsOvertime == gameTime.Period.IsOvertime)
                {
                    // Mirrors the cap used when adding: the capped count only drops once the
                    // total no longer exceeds the cap.
                    if (teamScoreboard.TotalTeamFoulsCount <= teamScoreboard.TeamFoulsCountBeforeBonus + 1)
                    {
                        teamScoreboard.TeamFoulsCount--;
                    }

                    teamScoreboard.TotalTeamFoulsCount--;
                }

                return true;
            }
            
            switch (foul.Subtype)
            {
                case FoulSubtype.BenchTechnical:
                case FoulSubtype.CoachTechnical:
                case FoulSubtype.CoachDisqualifying:
                    return false;

                default:
                    // With a threshold of 4 and a total of 7, the capped count stays at 5 while
                    // the total drops to 6; once the total is 5, both drop.
                    if (teamScoreboard.TotalTeamFoulsCount <= teamScoreboard.TeamFoulsCountBeforeBonus + 1)
                    {
                        teamScoreboard.TeamFoulsCount--;
                    }

                    teamScoreboard.TotalTeamFoulsCount--;
                    break;
            }

            return true;
        }

        /// <summary>
        /// The fouled-out state is cleared and then rebuilt from the full foul list, so the same
        /// call works after both adding and removing a foul.
        /// </summary>
        private void ApplyEjectionRules(FoulViewModel foul, List<FoulContainerViewModel> allFouls)
        {
            foul.Player.ResetPlayerFouledOut();
            RecalculateFoulOut(foul.Player, allFouls);
        }

        private void RecalculateFoulOut(PlayerViewModel player, List<FoulContainerViewModel> allFouls)
        {
            // Checks run in order and the first match sets the reason, so a player who is at the
            // limit and also has a disqualifying foul gets the max-count message.
            if (player.FoulsCount >= numberOfAllowedPersonalFouls)
            {
                player.SetPlayerFouledOut(
                    string.Format(
                        Resources.Player_Fouled_Out_MaxFoulCount,
                        player.ShirtNumber,
                        player.FullName));
                return;
            }

            // A single Disqualifying or DisqualifyingShooting foul by this player is enough; fouls
            // with no player are skipped through the null-conditional Id.
            if (allFouls.Where(f => f.Foul.Player?.Id == player.Id && f.Foul.Subtype.In(FoulSubtype.Disqualifying, FoulSubtype.DisqualifyingShooting)).Any())
            {
                player.SetPlayerFouledOut(
                    string.Format(
                        Resources.Player_Fouled_Out_Disqualified,
                        player.ShirtNumber,
                        player.FullName));
                return;
            }

            // Technical, Unsportsmanlike and UnsportsmanlikeShooting fouls are counted together,
            // so one technical plus one unsportsmanlike reaches the limit of two.
            if (allFouls.Where(f => f.Foul.Player?.Id == player.Id && f.Foul.Subtype.In(FoulSubtype.Technical, FoulSubtype.Unsportsmanlike, FoulSubtype.UnsportsmanlikeShooting)).Count() >= 2)
            {
                player.SetPlayerFouledOut(
                    string.Format(
                        Resources.Player_Fouled_Out_TechnicalOrUnsportsmanlikeMaxCount,
                        player.ShirtNumber,
                        player.FullName));
            }
        }
    }
}
