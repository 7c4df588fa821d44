/*
 * Applies FIBA-style foul rules to a match. It decides how many free throws a foul awards, keeps
 * each player's foul total and each team's period foul counts in step as fouls are added or
 * removed, and flags players who must leave the game. Initialize must run first, because the bonus
 * threshold and the personal-foul limit stay zero until it does. The add and remove paths mirror
 * each other and return whether the scoreboards changed. For a player foul, each path updates the
 * player's total, reruns the ejection checks and then adjusts the team counts.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public class FibaFoulTracker : FoulTrackerBase
    {
        /// <summary>
        /// Personal-foul limit, compared with &gt;= in ApplyEjectionRules, so with a limit of 5 the
        /// fifth foul ejects the player.
        /// </summary>
        private int numberOfAllowedPersonalFouls;
        /// <summary>
        /// Team fouls allowed in a period before the bonus; GetFreeThrowCount grants bonus throws
        /// only when the team count is strictly greater.
        /// </summary>
        private int numberOfTeamFoulsBeforeBonus;

        /// <summary>
        /// Subtypes for which GetFreeThrowCount always returns a true flag. NonShooting is absent
        /// because it gets free throws only in the bonus.
        /// </summary>
        private readonly FoulSubtype[] foulSubtypesFollowedByFreeThrow =
            new[]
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

        public override AwardedFreeThrowsModel GetFreeThrowCount(FoulViewModel foul, FieldGoalViewModel previousFieldGoal)
        {
            // With a threshold of 4, the fifth team foul of the period makes the count 5, and 5 >
            // 4 puts the team in the bonus. The count is read as it stands at the time of the
            // call.
            bool isTeamBonus = GetTeam(foul.TeamId).Scoreboard.TeamFoulsCount > numberOfTeamFoulsBeforeBonus;

            if (foul.Subtype.In(FoulSubtype.Shooting, FoulSubtype.UnsportsmanlikeShooting, FoulSubtype.DisqualifyingShooting))
            {
                // A made field goal by the fouling team's opponent turns this into an and-one: one
                // free throw, whatever the shot's distance.
                if (previousFieldGoal != null && previousFieldGoal.TeamId == foul.TeamId.Opponent() && previousFieldGoal.Succeeded)
                {
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.One);
                }

                // Without a location the shot's value is unknown, so the flag stays true but no
                // throws are counted.
                if (foul.FieldLocation == null)
                {
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.None);
                }

                // Any location not worth three points awards two throws; only a three-point
                // location reaches the return below.
                if (foul.FieldLocation.ScoringPoints != ScoringPointsDto.Three)
                {
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Two);
                }

                return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Three);
            }

            if (foul.Subtype == FoulSubtype.Unsportsmanlike)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Two);
            }

            if (foul.Subtype == FoulSubtype.Disqualifying)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Two);
            }

            // Outside the bonus, a non-shooting foul gives no throws and a false flag.
            if (foul.Subtype == FoulSubtype.NonShooting)
            {
                if (isTeamBonus)
                {
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Two);
                }

                return new AwardedFreeThrowsModel(false, AwardedFreeThrowsDto.None);
            }

            if (foul.Subtype == FoulSubtype.Technical || foul.Subtype == FoulSubtype.CoachTechnical || foul.Subtype == FoulSubtype.BenchTechnical)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.One);
            }

            if (foul.Subtype == FoulSubtype.Offensive)
            {
                return new AwardedFreeThrowsModel(false, AwardedFreeThrowsDto.None);
            }

            if (foul.Subtype == FoulSubtype.CoachDisqualifying)
            {
                return new AwardedFreeThrowsModel(true, AwardedFreeThrowsDto.Two);
            }

            // Any subtype not matched above gets no throws and a false flag.
            return new AwardedFreeThrowsModel(false, AwardedFreeThrowsDto.None);
        }

        public override void Initialize(GameRulesInfoDto gameRules, GenderDto matchGender)
        {
            numberOfAllowedPersonalFouls = gameRules.NumberOfAllowedPersonalFouls;
            // Until this line runs, the bonus threshold is zero, so any team foul in the period
            // already puts the team in the bonus.
            numberOfTeamFoulsBeforeBonus = gameRules.NumberOfTeamFoulsBeforeBonus;
        }

        public override FoulSubtype[] GetFoulSubtypesFollowedByFreeThrow()
        {
            // Returns the field's own array, so a caller that writes into it changes what later
            // calls return.
            return foulSubtypesFollowedByFreeThrow;
        }

        /// <summary>
        /// Returns true for every player foul, even when the period check skips the team counts.
        /// </summary>
        protected override bool RecalculateFoulsAdded(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime,
                                                      ref int teamsToNotify, System.Collections.Generic.List<FoulContainerViewModel> fouls)
        {
            var team = GetTeam(foul.TeamId);
            var scoreboard = team.Scoreboard;

            if (foul.Player != null)
            {
                foul.Player.AddFoul();
                ApplyEjectionRules(events, foul, fouls);
                // Sets the fouling team's bit in the mask the base class reads to send that team's
                // player list.
                teamsToNotify |= (int) foul.TeamId;

                // Team counts belong to the current period, so a foul logged in another period, or
                // in regulation period 1 versus overtime 1, changes only the player's total.
                if (foul.InGameTime.Period.Number == gameTime.Period.Number && foul.InGameTime.Period.IsOvertime == gameTime.Period.IsOvertime)
                {
                    // TeamFoulsCount stops at one above the scoreboard's bonus threshold, while
                    // the total keeps counting. With a threshold of 4, a sixth foul leaves the
                    // capped count at 5 and raises the total to 6.
                    if (scoreboard.TeamFoulsCount < scoreboard.TeamFoulsCountBeforeBonus + 1)
                    {
                        scoreboard.TeamFoulsCount++;
                    }

                    scoreboard.TotalTeamFoulsCount++;
                }

                return true;
            }

            // A foul with no player is a team-level foul. Coach and bench technicals and coach
            // disqualifying fouls leave the counts alone and return false, so no scoreboard update
            // follows. Other team-level fouls are counted without the period check.
            switch (foul.Subtype)
            {
                case FoulSubtype.BenchTechnical:
                case FoulSubtype.CoachTechnical:
                case FoulSubtype.CoachDisqualifying:
                    return false;

                default:
                    {
                        if (scoreboard.TeamFoulsCount < scoreboard.TeamFoulsCountBeforeBonus + 1)
                        {
                            scoreboard.TeamFoulsCount++;
                        }

                        scoreboard.TotalTeamFoulsCount++;

                        break;
                    }
            }

            return true;
        }

        /// <summary>
        /// Undoes RecalculateFoulsAdded for the same foul, so it must see the foul with the values
        /// it had when it was added. The ejection checks run after the player's total has dropped.
        /// </summary>
        protected override bool RecalculateFoulsRemoved(IMatchValueEvents events, FoulViewModel foul, GameTimeViewModel gameTime,
                                                        ref int teamsToNotify, System.Collections.Generic.List<FoulContainerViewModel> fouls)
        {
            var scoreboard = GetTeam(foul.TeamId).Scoreboard;

            if (foul.Player != null)
            {
                foul.Player.RemoveFoul();
                ApplyEjectionRules(events, foul, fouls);
                teamsToNotify |= (int) foul.TeamId;

                // Uses the same period test as adding, so only fouls that raised the team counts
                // lower them.
                if (foul.InGameTime.Period.Number == gameTime.Period.Number && foul.InGameTime.Period.IsOvertime == gameTime.Period.IsOvertime)
                {
                    // Mirrors the cap used when adding: the capped count only drops once the
                    // total no longer exceeds the cap.
                    if (scoreboard.TotalTeamFoulsCount <= scoreboard.TeamFoulsCountBeforeBonus + 1)
                    {
                        scoreboard.TeamFoulsCount--;
                    }

                    scoreboard.TotalTeamFoulsCount--;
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
                    {
                        // With a threshold of 4 (cap 5), a total of 6 drops to 5 while the capped
                        // count stays at 5. A total of 5 then drops to 4 and the capped count
                        // drops to 4 too.
                        if (scoreboard.TotalTeamFoulsCount <= scoreboard.TeamFoulsCountBeforeBonus + 1)
                        {
                            scoreboard.TeamFoulsCount--;
                        }

                        scoreboard.TotalTeamFoulsCount--;

                        break;
                    }
            }

            return true;
        }

        /// <summary>
        /// Runs three checks in turn, each only while the player is not yet flagged. The first
        /// check that fires sets the reason, and the later ones are skipped. A check that does not
        /// fire clears the reason. Once the flag is set, every check is skipped, so later calls
        /// leave the flag and reason as they are. Callers pass only fouls that have a player.
        /// </summary>
        protected override void ApplyEjectionRules(IMatchValueEvents events, FoulViewModel foul, System.Collections.Generic.List<FoulContainerViewModel> fouls)
        {
            if (!foul.Player.MaximumCountOfFoulsPerGameReached)
            {
                bool maxFoulsReached = foul.Player.FoulsCount >= numberOfAllowedPersonalFouls;
                foul.Player.MaximumCountOfFoulsPerGameReached = maxFoulsReached;
                foul.Player.FouledOutReason = maxFoulsReached
                    ? string.Format(Resources.Player_Fouled_Out_MaxFoulCount
                                  , foul.Player.ShirtNumber, $"{foul.Player.Name} {foul.Player.Surname}")
                    : string.Empty;

                // The flag and reason are set before the event is raised. With a null events sink
                // only the player's state changes.
                if (maxFoulsReached && events != null)
                {
                    events.RaisePlayerEjected(foul.Player.TeamId, foul.Player);
                }
            }

            if (!foul.Player.MaximumCountOfFoulsPerGameReached)
            {
                // A disqualifying foul ejects the player whatever their foul total.
                bool disqualified = foul.Subtype.In(FoulSubtype.Disqualifying, FoulSubtype.DisqualifyingShooting);
                foul.Player.MaximumCountOfFoulsPerGameReached = disqualified;
                foul.Player.FouledOutReason = disqualified
                    ? string.Format(Resources.Player_Fouled_Out_Disqualified, foul.Player.ShirtNumber, $"{foul.Player.Name} {foul.Player.Surname}")
                    : string.Empty;

                if (disqualified && events != null)
                {
                    events.RaisePlayerEjected(foul.Player.TeamId, foul.Player);
                }
            }

            if (!foul.Player.MaximumCountOfFoulsPerGameReached)
            {
                // Counts this player's technical and unsportsmanlike fouls in the list the caller
                // passed, so whether the current foul is included depends on that list. Two such
                // fouls, for example one technical and one unsportsmanlike, are enough. Player?.Id
                // lets team-level fouls sit in the list.
                bool maxTechnicalPlusUnsportsmanlike =
                    fouls.Where(f => f.Foul.Player?.Id == foul.Player.Id && f.Foul.Subtype.In(
                                                 FoulSubtype.Technical
                                               , FoulSubtype.Unsportsmanlike
                                               , FoulSubtype.UnsportsmanlikeShooting)).Count() >= 2;

                foul.Player.MaximumCountOfFoulsPerGameReached = maxTechnicalPlusUnsportsmanlike;
                foul.Player.FouledOutReason = maxTechnicalPlusUnsportsmanlike
                    ? string.Format(Resources.Player_Fouled_Out_TechnicalOrUnsportsmanlikeMaxCount, foul.Player.ShirtNumber,
                                    $"{foul.Player.Name} {foul.Player.Surname}")
                    : string.Empty;

                if (maxTechnicalPlusUnsportsmanlike && events != null)
                {
                    events.RaisePlayerEjected(foul.Player.TeamId, foul.Player);
                }
            }
        }
    }
}
