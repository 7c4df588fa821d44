/*
 * Decides how many free throws a foul awards, keeps player and team foul counts in step as fouls
 * are added or removed, and ejects players under separate rule sets for male and female matches.
 * Initialize must run first: it installs the two teams and stores the gender and foul thresholds
 * that GetFreeThrowCount and the ejection checks read. The add and remove overrides change the
 * player's count before running the ejection checks, so those checks see the updated FoulsCount.
 * The ejection checks search the supplied foul list by player Id, and each check runs only while
 * the player is not yet marked as fouled out.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Core.Extensions;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public class AltavanFoulTracker : FoulTrackerBase
    {
        #region fields

        /// <summary>
        /// Returned as-is by GetFoulSubtypesFollowedByFreeThrow. This is not the same set
        /// GetFreeThrowCount rewards: Personal and LooseBall are listed but can still get no free
        /// throws, and the double technicals are not listed.
        /// </summary>
        private readonly FoulSubtype[] foulSubtypesFollowedByFreeThrow = new[]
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
        /// Chooses the male or female branch in GetFreeThrowCount and ApplyEjectionRules; any other
        /// value skips both branches.
        /// </summary>
        private GenderDto gender;
        /// <summary>
        /// Ejection threshold: a player with at least this many fouls is fouled out.
        /// </summary>
        private int numberOfAllowedPersonalFouls;
        /// <summary>
        /// A team whose foul count is strictly greater than this gets two free throws for personal
        /// and loose-ball fouls.
        /// </summary>
        private int numberOfTeamFoulsBeforeBonus;
        /// <summary>
        /// Used only in male matches: a count above this but not above the bonus threshold gives
        /// one-and-one.
        /// </summary>
        private int numberOfTeamFoulsBeforeOneAndOne;

        #endregion

        #region methods

        /// <summary>
        /// Picks the award from the foul subtype alone, except for shooting fouls and personal or
        /// loose-ball fouls, which also read the previous field goal, the shot location or the team
        /// foul count. The first constructor argument is false only for the double technicals, for
        /// personal and loose-ball fouls that earn nothing, and for unlisted subtypes.
        /// </summary>
        public override AwardedFreeThrowsModel GetFreeThrowCount(FoulViewModel foul, FieldGoalViewModel previousFieldGoal)
        {
            switch (foul.Subtype)
            {
                case FoulSubtype.Shooting:
                    // An opponent's successful field goal just before the shooting foul means the
                    // basket counted, so only one extra throw is given.
                    if (previousFieldGoal != null &&
                        previousFieldGoal.TeamId == foul.TeamId.Opponent() &&
                        previousFieldGoal.Succeeded)
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.One);
                    }
                    // With no shot location the point value cannot be told, so the award stays at
                    // None while the first argument is still true.
                    if (foul.FieldLocation == null)
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.None);
                    }
                    // A foul on a three-point attempt gives Three; every other recorded location
                    // gives Two.
                    if (foul.FieldLocation.ScoringPoints != ScoringPointsDto.Three)
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Two);
                    }
                    else
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Three);
                    }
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
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Two);
                case FoulSubtype.ClassBTechnical:
                case FoulSubtype.ClassBCoachTechnical:
                case FoulSubtype.ClassBBenchTechnical:
                case FoulSubtype.ContactDeadBallTechnical:
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.One);
                case FoulSubtype.AdministrativeTechnical:
                    // Same subtype, different award by gender: Male gives one, Female gives two,
                    // any other gender gives None.
                    if (gender == GenderDto.Male) { return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.One); }
                    if (gender == GenderDto.Female) { return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Two); }
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.None);
                case FoulSubtype.DoubleTechnical:
                case FoulSubtype.DoubleCoachTechnical:
                case FoulSubtype.DoubleBenchTechnical:
                    return new AwardedFreeThrowsModel(false, AwardedFreeThrowsDto.None);
                case FoulSubtype.Personal:
                case FoulSubtype.LooseBall:
                    // The bonus threshold is tested first, so it wins over one-and-one. Example
                    // with bonus 9 and one-and-one 6: counts 7 to 9 give OneAndOne, 10 or more
                    // give Two, 6 or less fall through to the final no-award return.
                    if (gender == GenderDto.Male)
                    {
                        if (foul.TeamId == TeamIdDto.Team1)
                        {
                            if (Team1.Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeBonus)
                            {
                                return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Two);
                            }
                            if (Team1.Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeOneAndOne)
                            {
                                return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.OneAndOne);
                            }
                        }
                        else if (foul.TeamId == TeamIdDto.Team2)
                        {
                            if (Team2.Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeBonus)
                            {
                                return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Two);
                            }
                            if (Team2.Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeOneAndOne)
                            {
                                return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.OneAndOne);
                            }
                        }
                    }
                    // Female matches have no one-and-one stage: only a count above the bonus
                    // threshold earns two throws.
                    if (gender == GenderDto.Female)
                    {
                        if (foul.TeamId == Team1.Id && Team1.Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeBonus)
                        {
                            return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Two);
                        }
                        if (foul.TeamId == Team2.Id && Team2.Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeBonus)
                        {
                            return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Two);
                        }
                    }
                    return new AwardedFreeThrowsModel(false, AwardedFreeThrowsDto.None);
            }

            // Reached by subtypes the switch does not list, such as DisqualifyingShooting or
            // UnsportsmanlikeShooting.
            return new AwardedFreeThrowsModel(false, AwardedFreeThrowsDto.None);
        }

        public override void Initialize(GameRulesInfoDto matchRules, GenderDto matchGender)
        {
            // Team1 and Team2 are replaced by whatever CreateTeams gives back, so any earlier team
            // state this tracker held is dropped.
            Team.CreateTeams(out Team team1, out Team team2);
            Team1 = team1;
            Team2 = team2;
            numberOfAllowedPersonalFouls = matchRules.NumberOfAllowedPersonalFouls;
            numberOfTeamFoulsBeforeBonus = matchRules.NumberOfTeamFoulsBeforeBonus;
            numberOfTeamFoulsBeforeOneAndOne = matchRules.NumberOfTeamFoulsBeforeOneAndOne;
            gender = matchGender;
        }

        public override FoulSubtype[] GetFoulSubtypesFollowedByFreeThrow()
        {
            return foulSubtypesFollowedByFreeThrow;
        }

        /// <summary>
        /// Returns false only for the team fouls that are not counted. Otherwise it returns true
        /// after updating the counts.
        /// </summary>
        protected override bool RecalculateFoulsAdded(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, ref int teamsToNotify, List<FoulContainerViewModel> fouls)
        {
            var teamScoreboard = GetTeam(foul.TeamId).Scoreboard;
            if (foul.Player != null)
            {
                // The player count goes up before the ejection checks, so a foul that reaches the
                // limit ejects the player on this same call.
                foul.Player.AddFoul();
                ApplyEjectionRules(events, foul, fouls);
                // Adds the fouling team to the caller's notification flags with a bitwise OR. Team
                // fouls with no player do not set this.
                teamsToNotify |= (int)foul.TeamId;
                // Player fouls count toward the team only when they fall in the current period,
                // where both the period number and the overtime flag must match.
                if (foul.InGameTime.Period.Number == gameTime.Period.Number &&
                    foul.InGameTime.Period.IsOvertime == gameTime.Period.IsOvertime)
                {
                    // TeamFoulsCount stops at TeamFoulsCountBeforeBonus + 1, while
                    // TotalTeamFoulsCount keeps growing. Example: with 4 before bonus, the capped
                    // count stops at 5 while the total goes on to 6, 7 and beyond.
                    if (teamScoreboard.TeamFoulsCount < teamScoreboard.TeamFoulsCountBeforeBonus + 1)
                    {
                        teamScoreboard.TeamFoulsCount++;
                        teamScoreboard.TotalTeamFoulsCount++;
                    }
                    else
                    {
                        teamScoreboard.TotalTeamFoulsCount++;
                    }
                }
            }
            else
            {
                // Team fouls with no player, such as bench or coach fouls, skip the period check.
                // Both count paths mirror the player branch.
                switch (foul.Subtype)
                {
                    // do not count these
                    case FoulSubtype.DoubleTechnical:
                    case FoulSubtype.DoubleCoachTechnical:
                    case FoulSubtype.DoubleBenchTechnical:
                    case FoulSubtype.IndirectCoachTechnical:
                        return false;
                    default:
                        if (teamScoreboard.TeamFoulsCount < teamScoreboard.TeamFoulsCountBeforeBonus + 1)
                        {
                            teamScoreboard.TeamFoulsCount++;
                            teamScoreboard.TotalTeamFoulsCount++;
                        }
                        else
                        {
                            teamScoreboard.TotalTeamFoulsCount++;
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Reverses RecalculateFoulsAdded with the same branches and the same false return for
        /// excluded subtypes.
        /// </summary>
        protected override bool RecalculateFoulsRemoved(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime, ref int teamsToNotify, List<FoulContainerViewModel> fouls)
        {
            var teamScoreboard = GetTeam(foul.TeamId).Scoreboard;
            if (foul.Player != null)
            {
                // Running the ejection checks again after removal does not clear an ejection
                // already set, because every check is skipped once
                // MaximumCountOfFoulsPerGameReached is true.
                foul.Player.RemoveFoul();
                ApplyEjectionRules(events, foul, fouls);
                teamsToNotify |= (int)foul.TeamId;
                if (foul.InGameTime.Period.Number == gameTime.Period.Number &&
                    foul.InGameTime.Period.IsOvertime == gameTime.Period.IsOvertime)
                {
                    // Removal mirrors the cap used when adding, and only for fouls in the current
                    // period: the capped count only drops once the total no longer exceeds the cap.
                    if (teamScoreboard.TotalTeamFoulsCount <= teamScoreboard.TeamFoulsCountBeforeBonus + 1)
                    {
                        // The check uses the total before it is decremented. Example with cap 5:
                        // total 6 gives capped 5 and total 5; the next removal sees total 5 and
                        // gives capped 4 and total 4.
                        teamScoreboard.TeamFoulsCount--;
                    }
                    teamScoreboard.TotalTeamFoulsCount--;
                }
            }
            else
            {
                switch (foul.Subtype)
                {
                    // do not count these
                    case FoulSubtype.DoubleTechnical:
                    case FoulSubtype.DoubleCoachTechnical:
                    case FoulSubtype.DoubleBenchTechnical:
                    case FoulSubtype.IndirectCoachTechnical:
                        return false;
                    default:
                        // The decrement mirrors the add path: the same subtypes are excluded, the
                        // period is not checked and the same cap applies.
                        if (teamScoreboard.TotalTeamFoulsCount <= teamScoreboard.TeamFoulsCountBeforeBonus + 1)
                        {
                            teamScoreboard.TeamFoulsCount--;
                        }
                        teamScoreboard.TotalTeamFoulsCount--;
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Callers in this class call this only when foul.Player is not null, and both rule sets
        /// depend on that.
        /// </summary>
        protected override void ApplyEjectionRules(IMatchValueEvents events, FoulViewModel foul, List<FoulContainerViewModel> fouls)
        {
            if (gender == GenderDto.Male) { ApplyManEjectionRules(events, foul, fouls); }
            if (gender == GenderDto.Female) { ApplyWomanEjectionRules(events, foul, fouls); }
        }

        /// <summary>
        /// The checks run in a fixed order, and the first one that ejects sets the reason. Later
        /// checks are then skipped. A check that does not eject writes false and an empty reason.
        /// When events is null the player is still marked, but no ejection event is raised.
        /// </summary>
        private void ApplyManEjectionRules(IMatchValueEvents events, FoulViewModel foul, IReadOnlyCollection<FoulContainerViewModel> fouls)
        {
            // Flagrant2 or Flagrant2Technical
            if (!foul.Player.MaximumCountOfFoulsPerGameReached)
            {
                // A single Flagrant2 or Flagrant2Technical ejects at once, without looking at
                // earlier fouls.
                if (foul.Subtype == FoulSubtype.Flagrant2 ||
                    foul.Subtype == FoulSubtype.Flagrant2Technical)
                {
                    foul.Player.MaximumCountOfFoulsPerGameReached = true;
                    foul.Player.FouledOutReason = string.Format(Resources.Player_Fouled_Out_Flagrant2,
                        foul.Player.ShirtNumber,
                        $"{foul.Player.Name} {foul.Player.Surname}");
                    events?.RaisePlayerEjected(foul.Player.TeamId, foul.Player);
                }
            }

            // 2ARule
            if (!foul.Player.MaximumCountOfFoulsPerGameReached)
            {
                // Two or more Class A technicals for this player in the foul list.
                var eject = Apply2ARule(foul, fouls);
                foul.Player.MaximumCountOfFoulsPerGameReached = eject;
                foul.Player.FouledOutReason = eject ? string.Format(Resources.Player_Fouled_Out_2ARule,
                    foul.Player.ShirtNumber,
                    $"{foul.Player.Name} {foul.Player.Surname}") : string.Empty;
                if (eject) { events?.RaisePlayerEjected(foul.Player.TeamId, foul.Player); }
            }

            // 3BRule
            if (!foul.Player.MaximumCountOfFoulsPerGameReached)
            {
                // Three or more Class B technicals for this player.
                var eject = Apply3BRule(foul, fouls);
                foul.Player.MaximumCountOfFoulsPerGameReached = eject;
                foul.Player.FouledOutReason = eject ? string.Format(Resources.Player_Fouled_Out_3BRule,
                    foul.Player.ShirtNumber,
                    $"{foul.Player.Name} {foul.Player.Surname}") : string.Empty;
                if (eject) { events?.RaisePlayerEjected(foul.Player.TeamId, foul.Player); }
            }

            // 1AAnd2BRule
            if (!foul.Player.MaximumCountOfFoulsPerGameReached)
            {
                // The mixed case: at least one Class A and at least two Class B technicals.
                var eject = Apply1AAnd2BRule(foul, fouls);
                foul.Player.MaximumCountOfFoulsPerGameReached = eject;
                foul.Player.FouledOutReason = eject ? string.Format(Resources.Player_Fouled_Out_1AAnd2BRule,
                    foul.Player.ShirtNumber,
                    $"{foul.Player.Name} {foul.Player.Surname}") : string.Empty;
                if (eject) { events?.RaisePlayerEjected(foul.Player.TeamId, foul.Player); }
            }

            // Maximum Count of Fouls Per Game 
            if (!foul.Player.MaximumCountOfFoulsPerGameReached)
            {
                // Example with 5 allowed fouls: the fifth recorded foul ejects, because the test
                // is at-least rather than greater-than.
                var eject = foul.Player.FoulsCount >= numberOfAllowedPersonalFouls;
                foul.Player.MaximumCountOfFoulsPerGameReached = eject;
                foul.Player.FouledOutReason = eject ? string.Format(Resources.Player_Fouled_Out_MaxFoulCount,
                    foul.Player.ShirtNumber,
                    $"{foul.Player.Name} {foul.Player.Surname}") : string.Empty;
                if (eject) { events?.RaisePlayerEjected(foul.Player.TeamId, foul.Player); }
            }
        }

        /// <summary>
        /// Follows the same short-circuit order as the male rules. The first and third checks leave
        /// FouledOutReason untouched when they do not eject, while the other two write an empty
        /// reason.
        /// </summary>
        private void ApplyWomanEjectionRules(IMatchValueEvents events, FoulViewModel foul, IReadOnlyCollection<FoulContainerViewModel> fouls)
        {
            // 2 - Player Technicals
            if (!foul.Player.MaximumCountOfFoulsPerGameReached
                && fouls.Where(f => f.Foul.Player?.Id == foul.Player.Id &&
                                     f.Foul.Subtype == FoulSubtype.PlayerTechnical)
                               .ToArray().Length >= 2)
            {
                foul.Player.MaximumCountOfFoulsPerGameReached = true;
                foul.Player.FouledOutReason = string.Format(Resources.Player_Fouled_Out_2PlayerTechnical,
                    foul.Player.ShirtNumber, $"{foul.Player.Name} {foul.Player.Surname}");
                events?.RaisePlayerEjected(foul.Player.TeamId, foul.Player);
            }

            // Disqualified
            if (!foul.Player.MaximumCountOfFoulsPerGameReached)
            {
                // A single disqualifying foul, shooting or not, ejects. In.
                var eject = foul.Subtype.In(FoulSubtype.Disqualifying, FoulSubtype.DisqualifyingShooting);
                foul.Player.MaximumCountOfFoulsPerGameReached = eject;
                foul.Player.FouledOutReason = eject ? string.Format(Resources.Player_Fouled_Out_Disqualified,
                    foul.Player.ShirtNumber,
                    $"{foul.Player.Name} {foul.Player.Surname}") : string.Empty;

                if (eject) { events?.RaisePlayerEjected(foul.Player.TeamId, foul.Player); }
            }

            // Unsportsmanlike
            if (!foul.Player.MaximumCountOfFoulsPerGameReached
                && fouls.Where(f => f.Foul.Player?.Id == foul.Player.Id &&
                                    (f.Foul.Subtype == FoulSubtype.Unsportsmanlike ||
                                     f.Foul.Subtype == FoulSubtype.UnsportsmanlikeShooting)).ToArray().Length >= 2)
            {
                foul.Player.MaximumCountOfFoulsPerGameReached = true;
                foul.Player.FouledOutReason = string.Format(Resources.Player_Fouled_Out_UnsportsmanlikeMaxCount,
                    foul.Player.ShirtNumber, $"{foul.Player.Name} {foul.Player.Surname}");

                events?.RaisePlayerEjected(foul.Player.TeamId, foul.Player);
            }

            // Maximum Count of Fouls Per Game 
            if (!foul.Player.MaximumCountOfFoulsPerGameReached)
            {
                // Uses the same at-least test as the male rule, and the count already includes the
                // foul just added.
                var eject = foul.Player.FoulsCount >= numberOfAllowedPersonalFouls;
                foul.Player.MaximumCountOfFoulsPerGameReached = eject;
                foul.Player.FouledOutReason = eject ? string.Format(Resources.Player_Fouled_Out_MaxFoulCount,
                    foul.Player.ShirtNumber,
                    $"{foul.Player.Name} {foul.Player.Surname}") : string.Empty;

                if (eject) { events?.RaisePlayerEjected(foul.Player.TeamId, foul.Player); }
            }
        }

        /// <summary>
        /// Matching uses Player?.Id, so list entries with no player are ignored instead of
        /// dereferenced. The male chain calls this last, after the 2A and 3B checks.
        /// </summary>
        private static bool Apply1AAnd2BRule(ActionViewModel foul, IReadOnlyCollection<FoulContainerViewModel> fouls)
        {
            var classATechnicals = fouls.Where(f => f.Foul.Player?.Id == foul.Player.Id &&
                                                    f.Foul.Subtype == FoulSubtype.ClassATechnical);

            var classBTechnicals = fouls.Where(f => f.Foul.Player?.Id == foul.Player.Id &&
                                                    f.Foul.Subtype == FoulSubtype.ClassBTechnical);

            return classATechnicals.Any() && classBTechnicals.Count() >= 2;
        }

        private static bool Apply2ARule(ActionViewModel foul, IEnumerable<FoulContainerViewModel> fouls)
        {
            // Ejects from the second Class A technical onward.
            return fouls.Where(f => f.Foul.Player?.Id == foul.Player.Id &&
                                    f.Foul.Subtype == FoulSubtype.ClassATechnical).Count() >= 2;
        }

        private static bool Apply3BRule(ActionViewModel foul, IEnumerable<FoulContainerViewModel> fouls)
        {
            // Ejects from the third Class B technical onward.
            return fouls.Where(f => f.Foul.Player?.Id == foul.Player.Id &&
                                    f.Foul.Subtype == FoulSubtype.ClassBTechnical).Count() >= 3;
        }
        #endregion
    }
}
