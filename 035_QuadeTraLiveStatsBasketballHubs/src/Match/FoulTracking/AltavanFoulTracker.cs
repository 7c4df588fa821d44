/*
 * Applies basketball foul rules. It decides how many free throws a foul awards, keeps each team's
 * period and total foul counts in step as fouls are added or removed, and re-decides whether the
 * fouling player is out of the game. Initialize must run first, because it creates the two teams
 * and copies the rule thresholds and match gender that every later decision reads. Awards for
 * personal and loose-ball fouls read the team foul counts kept by the add and remove paths. Gender
 * also picks which ejection rules run.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core.Extensions;

using System.Collections.Generic;
using System.Linq;

using QuadeTra.LiveStats.Basketball.Hubs.Properties;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.FoulTracking
{
    /// <summary>
    /// Team1, Team2 and GetTeam used below are not declared here and are inherited.
    /// </summary>
    public class AltavanFoulTracker : FoulTrackerBase
    {
        /// <summary>
        /// Kept apart from the switch in GetFreeThrowCount, so a subtype added there is not listed
        /// here unless it is added to this array too.
        /// </summary>
        private readonly FoulSubtype[] foulSubtypesFollowedByFreeThrow =
        {
            FoulSubtype.ClassATechnical,
            FoulSubtype.ClassACoachTechnical,
            FoulSubtype.ClassABenchTechnical,
            FoulSubtype.ClassBTechnical,
            FoulSubtype.ClassBCoachTechnical,
            FoulSubtype.ClassBBenchTechnical,
            FoulSubtype.AdministrativeTechnical,
            FoulSubtype.Flagrant2Technical,
            FoulSubtype.ContactDeadBallTechnical,
            FoulSubtype.IndirectCoachTechnical,
            FoulSubtype.DirectCoachTechnical,
            FoulSubtype.BenchTechnical,
            FoulSubtype.PlayerTechnical,
            FoulSubtype.Shooting,
            FoulSubtype.Personal,
            FoulSubtype.LooseBall,
            FoulSubtype.Flagrant1,
            FoulSubtype.Flagrant2,
            FoulSubtype.Unsportsmanlike,
            FoulSubtype.Disqualifying
        };

        /// <summary>
        /// Set only in Initialize. Male and female take different branches for administrative
        /// technicals, personal and loose-ball awards, and ejection. Any other value gets none of
        /// the gender-specific handling.
        /// </summary>
        private GenderDto gender;
        /// <summary>
        /// Compared with the player's own FoulsCount using &gt;=, so with a value of 5 the fifth
        /// foul marks the player out. With a value of 0, every checked player is marked out.
        /// </summary>
        private int numberOfAllowedPersonalFouls;
        /// <summary>
        /// Read only by GetFreeThrowCount. The scoreboard's TeamFoulsCountBeforeBonus, which caps
        /// the counts in the add and remove paths, is a separate value.
        /// </summary>
        private int numberOfTeamFoulsBeforeBonus;
        private int numberOfTeamFoulsBeforeOneAndOne;

        /// <summary>
        /// Picks the award from the foul subtype and, for some subtypes, the previous field goal,
        /// the foul location, the gender and the fouling team's current TeamFoulsCount. It reads
        /// state but changes none.
        /// </summary>
        public override AwardedFreeThrowsModel GetFreeThrowCount(
            FoulViewModel foul,
            FieldGoalViewModel previousFieldGoal)
        {
            switch (foul.Subtype)
            {
                case FoulSubtype.Shooting:

                    // A made field goal by the fouled team, which is the fouling team's opponent,
                    // turns the foul into a single extra shot. This is checked before the
                    // location, so a made three still awards one shot.
                    if (previousFieldGoal != null && previousFieldGoal.TeamId == foul.TeamId.Opponent() && previousFieldGoal.Succeeded)
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrows.One);
                    }

                    // Without a location the shot value is unknown, so no shots are awarded, but
                    // the flag stays true.
                    if (foul.FieldLocation == null)
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrows.None);
                    }

                    // Any scoring value other than Three, including two-point locations, awards
                    // two shots.
                    return foul.FieldLocation.ScoringPoints != ScoringPointsDto.Three
                        ? new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two)
                        : new AwardedFreeThrowsModel(true, AwardedFreeThrows.Three);

                // Every subtype in this group awards two shots, whoever committed it.
                case FoulSubtype.Unsportsmanlike:
                case FoulSubtype.Disqualifying:
                case FoulSubtype.BenchTechnical:
                case FoulSubtype.Flagrant1:
                case FoulSubtype.Flagrant2:
                case FoulSubtype.ClassATechnical:
                case FoulSubtype.ClassACoachTechnical:
                case FoulSubtype.ClassABenchTechnical:
                case FoulSubtype.Flagrant2Technical:
                case FoulSubtype.IndirectCoachTechnical:
                case FoulSubtype.DirectCoachTechnical:
                case FoulSubtype.PlayerTechnical:
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);

                // Every subtype in this group awards one shot.
                case FoulSubtype.ClassBTechnical:
                case FoulSubtype.ClassBCoachTechnical:
                case FoulSubtype.ClassBBenchTechnical:
                case FoulSubtype.ContactDeadBallTechnical:
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrows.One);

                // The award depends only on gender: one shot for male, two for female, none for
                // any other value.
                case FoulSubtype.AdministrativeTechnical:
                    if (gender == GenderDto.Male)
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrows.One);
                    }

                    if (gender == GenderDto.Female)
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
                    }

                    return new AwardedFreeThrowsModel(true, AwardedFreeThrows.None);

                // Double technicals award nothing, and the flag is false, unlike the single
                // technicals above.
                case FoulSubtype.DoubleTechnical:
                case FoulSubtype.DoubleCoachTechnical:
                case FoulSubtype.DoubleBenchTechnical:

                    return new AwardedFreeThrowsModel(false, AwardedFreeThrows.None);

                case FoulSubtype.Personal:
                case FoulSubtype.LooseBall:

                    // The bonus check comes first. With a bonus threshold of 9 and a one-and-one
                    // threshold of 6, a team count of 10 gives Two, 7 gives OneAndOne, and 6 or
                    // less falls through to no award.
                    if (gender == GenderDto.Male)
                    {
                        // This branch compares with TeamIdDto values, while the female branch
                        // compares with Team1.Id and Team2.Id.
                        if (foul.TeamId == TeamIdDto.Team1)
                        {
                            if (Team1.Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeBonus)
                            {
                                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
                            }

                            if (Team1.Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeOneAndOne)
                            {
                                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.OneAndOne);
                            }
                        }

                        else if (foul.TeamId == TeamIdDto.Team2)
                        {
                            if (Team2.Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeBonus)
                            {
                                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
                            }

                            if (Team2.Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeOneAndOne)
                            {
                                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.OneAndOne);
                            }
                        }
                    }

                    // The female rules have no one-and-one step: the fouling team is either past
                    // the bonus threshold or no shots are awarded.
                    if (gender == GenderDto.Female)
                    {
                        if (foul.TeamId == Team1.Id && Team1.Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeBonus)
                        {
                            return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
                        }

                        if (foul.TeamId == Team2.Id && Team2.Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeBonus)
                        {
                            return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
                        }
                    }

                    // Reached for male or female fouls below the thresholds, and for any other
                    // gender.
                    return new AwardedFreeThrowsModel(false, AwardedFreeThrows.None);

                default:
                    return new AwardedFreeThrowsModel(false, AwardedFreeThrows.None);
            }
        }

        /// <summary>
        /// Must run before any other call here. It fills Team1 and Team2 and copies the three
        /// thresholds and the gender, which are never changed afterwards.
        /// </summary>
        public override void Initialize(GameRulesInfoDto matchRules, GenderDto matchGender)
        {
            Team.CreateTeams(out Team1, out Team2);

            numberOfAllowedPersonalFouls = matchRules.NumberOfAllowedPersonalFouls;

            numberOfTeamFoulsBeforeBonus = matchRules.NumberOfTeamFoulsBeforeBonus;

            numberOfTeamFoulsBeforeOneAndOne = matchRules.NumberOfTeamFoulsBeforeOneAndOne;

            gender = matchGender;
        }

        /// <summary>
        /// Returns the field's own array instance, not a copy.
        /// </summary>
        public override FoulSubtype[] GetFoulSubtypesFollowedByFreeThrow()
        {
            return foulSubtypesFollowedByFreeThrow;
        }

        /// <summary>
        /// Updates counts for a newly recorded foul. It returns false only for coach or bench
        /// subtypes with no player, and then changes nothing.
        /// </summary>
        protected override bool RecalculateFoulsAdded(
            FoulViewModel foul,
            GameTimeViewModel gameTime,
            ref int teamsToNotify,
            List<FoulContainerViewModel> fouls)
        {
            var teamScoreboardViewModel = GetTeam(foul.TeamId).Scoreboard;

            if (foul.Player != null)
            {
                // The player's count is raised before the ejection check, so the max-fouls rule
                // already sees this foul.
                foul.Player.AddFoul();

                ApplyEjectionRules(foul, fouls);

                // teamsToNotify is a bit set. OR-ing keeps bits already set by earlier calls.
                teamsToNotify |= (int) foul.TeamId;

                // A player foul recorded in an earlier period still counts for the player, but
                // leaves the team counts alone.
                if (foul.InGameTime.Period.Number == gameTime.Period.Number && foul.InGameTime.Period.IsOvertime == gameTime.Period.IsOvertime)
                {
                    // TeamFoulsCount stops at TeamFoulsCountBeforeBonus + 1 while
                    // TotalTeamFoulsCount keeps rising. With a value of 4, six fouls give 5 and 6.
                    if (teamScoreboardViewModel.TeamFoulsCount < teamScoreboardViewModel.TeamFoulsCountBeforeBonus + 1)
                    {
                        teamScoreboardViewModel.TeamFoulsCount++;
                    }

                    teamScoreboardViewModel.TotalTeamFoulsCount++;
                }
                return true;
            }

            // These subtypes have no player and change no team count.
            if (foul.Subtype.In(FoulSubtype.IndirectCoachTechnical, FoulSubtype.DirectCoachTechnical, FoulSubtype.BenchTechnical, FoulSubtype.AdministrativeTechnical))
            {
                // CoachFoul, not assigned to a player.
                return false;
            }

            // Team fouls without a player are counted whatever period they were recorded in. Only
            // player fouls check the period.
            if (teamScoreboardViewModel.TeamFoulsCount < teamScoreboardViewModel.TeamFoulsCountBeforeBonus + 1)
            {
                teamScoreboardViewModel.TeamFoulsCount++;
            }

            teamScoreboardViewModel.TotalTeamFoulsCount++;

            return true;
        }

        /// <summary>
        /// Mirror of RecalculateFoulsAdded. It lowers the same counts under the same conditions and
        /// reruns the ejection check so a removed foul can clear a fouled-out state.
        /// </summary>
        protected override bool RecalculateFoulsRemoved(
            FoulViewModel foul,
            GameTimeViewModel gameTime,
            ref int teamsToNotify,
            List<FoulContainerViewModel> fouls)
        {
            var teamScoreboardViewModel = GetTeam(foul.TeamId).Scoreboard;

            if (foul.Player != null)
            {
                foul.Player.RemoveFoul();

                ApplyEjectionRules(foul, fouls);

                teamsToNotify |= (int) foul.TeamId;

                // With TeamFoulsCountBeforeBonus 4, counts of 5 and 7 become 5 and 6, then 5 and
                // 5. Once the total is 5, the next removal gives 4 and 4, so the two counts
                // converge again below the cap.
                if (foul.InGameTime.Period.Number == gameTime.Period.Number && foul.InGameTime.Period.IsOvertime == gameTime.Period.IsOvertime)
                {
                    // The period count drops only when the uncapped count no longer exceeds the
                    // cap used when adding.
                    if (teamScoreboardViewModel.TotalTeamFoulsCount <= teamScoreboardViewModel.TeamFoulsCountBeforeBonus + 1)
                    {
                        teamScoreboardViewModel.TeamFoulsCount--;
                    }

                    teamScoreboardViewModel.TotalTeamFoulsCount--;
                }
                return true;
            }

            // Same subtypes as the add path, so removing them also leaves every count unchanged.
            if (foul.Subtype.In(FoulSubtype.IndirectCoachTechnical, FoulSubtype.DirectCoachTechnical, FoulSubtype.BenchTechnical, FoulSubtype.AdministrativeTechnical))
            {
                // CoachFoul, not assigned to a player.
                return false;
            }

            if (teamScoreboardViewModel.TotalTeamFoulsCount <= teamScoreboardViewModel.TeamFoulsCountBeforeBonus + 1)
            {
                teamScoreboardViewModel.TeamFoulsCount--;
            }

            teamScoreboardViewModel.TotalTeamFoulsCount--;

            return true;
        }

        /// <summary>
        /// The state is cleared first, so after a removal the player is out only if some rule still
        /// holds. With a gender other than male or female, the player is left not out.
        /// </summary>
        private void ApplyEjectionRules(FoulViewModel foul, List<FoulContainerViewModel> allFouls)
        {
            foul.Player.ResetPlayerFouledOut();

            if (gender == GenderDto.Male)
            {
                RecalculateManFoulOut(foul.Player, allFouls);
            }

            if (gender == GenderDto.Female)
            {
                RecalculateWomanFoulOut(foul.Player, allFouls);
            }
        }

        private void RecalculateManFoulOut(PlayerViewModel player, IReadOnlyCollection<FoulContainerViewModel> allFouls)
        {
            // One flagrant 2 of either kind is enough. Checks run in order and the first match
            // sets the message, so a player who meets several rules gets this reason.
            if (allFouls.Any(f => f.Foul.Player?.Id == player.Id && f.Foul.Subtype.In(FoulSubtype.Flagrant2, FoulSubtype.Flagrant2Technical)))
            {
                player.SetPlayerFouledOut(string.Format(Resources.Player_Fouled_Out_Flagrant2, player.ShirtNumber, player.FullName));
                return;
            }

            // Fouls with no player never match, because their null Id differs from any player id.
            if (Apply2ARule(player.Id, allFouls))
            {
                player.SetPlayerFouledOut(string.Format(Resources.Player_Fouled_Out_2ARule, player.ShirtNumber, player.FullName));
                return;
            }

            if (Apply3BRule(player.Id, allFouls))
            {
                player.SetPlayerFouledOut(string.Format(Resources.Player_Fouled_Out_3BRule, player.ShirtNumber, player.FullName));
                return;
            }

            // Reached only when the player has at most one Class A and at most two Class B
            // technicals, so this matches exactly one A with two B.
            if (Apply1AAnd2BRule(player.Id, allFouls))
            {
                player.SetPlayerFouledOut(string.Format(Resources.Player_Fouled_Out_1AAnd2BRule, player.ShirtNumber, player.FullName));
                return;
            }

            // Uses the player's running count, not the foul list, so every kind of foul the player
            // has added counts here.
            if (player.FoulsCount >= numberOfAllowedPersonalFouls)
            {
                player.SetPlayerFouledOut(string.Format(Resources.Player_Fouled_Out_MaxFoulCount, player.ShirtNumber, player.FullName));
            }
        }

        private void RecalculateWomanFoulOut(PlayerViewModel player, IReadOnlyCollection<FoulContainerViewModel> allFouls)
        {
            // Two player technicals, counted from the whole list of fouls.
            if (allFouls.Count(f => f.Foul.Player?.Id == player.Id && f.Foul.Subtype == FoulSubtype.PlayerTechnical) >= 2)
            {
                player.SetPlayerFouledOut(string.Format(Resources.Player_Fouled_Out_2PlayerTechnical, player.ShirtNumber, player.FullName));
                return;
            }

            // A single disqualifying foul of either kind is enough.
            if (allFouls.Any(f => f.Foul.Player?.Id == player.Id && f.Foul.Subtype.In(FoulSubtype.Disqualifying, FoulSubtype.DisqualifyingShooting)))
            {
                player.SetPlayerFouledOut(string.Format(Resources.Player_Fouled_Out_Disqualified, player.ShirtNumber, player.FullName));
                return;
            }

            // Shooting and non-shooting unsportsmanlike fouls add up together, so one of each
            // reaches the limit of two.
            if (allFouls.Where(f => f.Foul.Player?.Id == player.Id && f.Foul.Subtype.In(FoulSubtype.Unsportsmanlike, FoulSubtype.UnsportsmanlikeShooting)).ToArray().Length >= 2)
            {
                player.SetPlayerFouledOut(string.Format(Resources.Player_Fouled_Out_UnsportsmanlikeMaxCount, player.ShirtNumber, player.FullName));
                return;
            }

            if (player.FoulsCount >= numberOfAllowedPersonalFouls)
            {
                player.SetPlayerFouledOut(string.Format(Resources.Player_Fouled_Out_MaxFoulCount, player.ShirtNumber, player.FullName));
            }
        }

        /// <summary>
        /// Each query is enumerated once, by Any and by Count.
        /// </summary>
        private static bool Apply1AAnd2BRule(int playerId, IReadOnlyCollection<FoulContainerViewModel> fouls)
        {
            var result1A = fouls.Where(f => f.Foul.Player?.Id == playerId && f.Foul.Subtype == FoulSubtype.ClassATechnical);
            var result2B = fouls.Where(f => f.Foul.Player?.Id == playerId && f.Foul.Subtype == FoulSubtype.ClassBTechnical);

            return result1A.Any() && result2B.Count() >= 2;
        }

        /// <summary>
        /// Counts this player's Class A technicals in the list.
        /// </summary>
        private static bool Apply2ARule(int playerId, IEnumerable<FoulContainerViewModel> fouls)
        {
            return fouls.Count(f => f.Foul.Player?.Id == playerId && f.Foul.Subtype == FoulSubtype.ClassATechnical) >= 2;
        }

        /// <summary>
        /// Needs three Class B technicals.
        /// </summary>
        private static bool Apply3BRule(int playerId, IEnumerable<FoulContainerViewModel> fouls)
        {
            return fouls.Count(f => f.Foul.Player?.Id == playerId && f.Foul.Subtype == FoulSubtype.ClassBTechnical) >= 3;
        }
    }
}
