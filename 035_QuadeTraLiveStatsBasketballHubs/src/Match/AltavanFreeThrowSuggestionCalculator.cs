/*
 * Decides, for one logged foul, whether free throws follow and how many, by switching on the
 * foul's subtype. Shooting fouls check the previous field goal and the foul's court location.
 * Administrative technicals check Gender. Personal and loose-ball fouls check the fouling team's
 * scoreboard team-foul count against two thresholds. The other subtypes map to fixed awards. A
 * separate array lists the subtypes that can be followed by free throws and is handed out as is.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using static QuadeTra.LiveStats.Basketball.DataContracts.Extensions;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    /// <summary>
    /// Suggests the free throws a foul earns under ALTAVAN rules. The bool in each result tells
    /// whether free throws follow at all, and the count says how many.
    /// </summary>
    public sealed class AltavanFreeThrowSuggestionCalculator : FreeThrowSuggestionCalculator
    {
        /// <summary>
        /// Each branch returns a new AwardedFreeThrowsModel, with the follow-up flag first and the
        /// count second; a subtype without a case goes to default and gets false with None.
        /// </summary>
        public override AwardedFreeThrowsModel GetFreeThrowCount(FoulViewModel foul, FieldGoalViewModel previousFieldGoal, bool isTeamInBonus)
        {
            switch (foul.Subtype)
            {
                    
                case FoulSubtype.Shooting:
                    
                    //"and one" situation, one FT
                    if (previousFieldGoal != null && 
                        previousFieldGoal.TeamId == foul.TeamId.Opponent()
                        && previousFieldGoal.Succeeded)
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrows.One);
                    } 
                    else if (foul.FieldLocation == null)
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrows.None);
                    }
                    else if (foul.FieldLocation.ScoringPoints != ScoringPointsDto.Three)
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
                    }
                    else
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Three);
                    }
                // These subtypes always get two throws, whatever the team fouls or the previous
                // shot.
                case FoulSubtype.Unsportsmanlike:
                case FoulSubtype.Disqualifying:
                case FoulSubtype.BenchTechnical:
                case FoulSubtype.Flagrant1:
                case FoulSubtype.Flagrant2:
                case FoulSubtype.ClassATechnical:
                case FoulSubtype.ClassACoachTechnical:
                case FoulSubtype.ClassABenchTechnical:
                case FoulSubtype.Flagrant2Technical:
                case FoulSubtype.ContactDeadBallTechnical:
                case FoulSubtype.IndirectCoachTechnical:
                case FoulSubtype.DirectCoachTechnical:
                case FoulSubtype.PlayerTechnical:
                case FoulSubtype.Intentional:
                case FoulSubtype.DelayHuddlesBenchTechnical:
                case FoulSubtype.DelayCourtNotReadyBenchTechnical:
                case FoulSubtype.DelayBoundaryPlaneBenchTechnical:
                case FoulSubtype.DelayInterferingWithBallBenchTechnical:
                case FoulSubtype.FakingBeingFouledBenchTechnical:
                case FoulSubtype.ExcessiveTimeoutTechnical:
                case FoulSubtype.TooManyPlayersParticipatingTechnical:
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
                
                case FoulSubtype.ClassBTechnical:
                case FoulSubtype.ClassBCoachTechnical:
                case FoulSubtype.ClassBBenchTechnical:
                    return new AwardedFreeThrowsModel(true, AwardedFreeThrows.One);
                
                // Male gives one throw and Female two; any other Gender keeps the flag true with a
                // count of None.
                case FoulSubtype.AdministrativeTechnical:
                    if (Gender == GenderDto.Male)
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrows.One);
                    }
                    else if (Gender == GenderDto.Female)
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
                    } 
                    else
                    {
                        return new AwardedFreeThrowsModel(true, AwardedFreeThrows.None);
                    }
                // Double technicals are the one explicit no-follow-up case, and they are also left
                // out of the array below.
                case FoulSubtype.DoubleTechnical:
                case FoulSubtype.DoubleCoachTechnical:
                case FoulSubtype.DoubleBenchTechnical:
                    return new AwardedFreeThrowsModel(false, AwardedFreeThrows.None);

                // The count read is the fouling team's own, and bonus is tested before
                // one-and-one. Both tests are strict: with one-and-one at 4 and bonus at 9, a
                // count of 4 gives nothing, 5 gives OneAndOne and 10 gives Two.
                case FoulSubtype.Personal:
                case FoulSubtype.LooseBall:
                    if (Gender == GenderDto.Male)
                    {
                        // Male games match the team against the TeamIdDto.Team1 and Team2
                        // constants and have a OneAndOne tier. A team id that matches neither
                        // falls through to the no-throw result.
                        if (foul.TeamId == TeamIdDto.Team1)
                        {
                            if (Team1.Scoreboard.TeamFoulsCount > NumberOfTeamFoulsBeforeBonus)
                            {
                                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
                            }
                            else if (Team1.Scoreboard.TeamFoulsCount > NumberOfTeamFoulsBeforeOneAndOne)
                            {
                                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.OneAndOne);
                            }
                        }
                        else if(foul.TeamId == TeamIdDto.Team2)
                        {
                            if (Team2.Scoreboard.TeamFoulsCount > NumberOfTeamFoulsBeforeBonus)
                            {
                                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
                            }
                            else if (Team2.Scoreboard.TeamFoulsCount > NumberOfTeamFoulsBeforeOneAndOne)
                            {
                                return new AwardedFreeThrowsModel(true, AwardedFreeThrows.OneAndOne);
                            }
                        }

                    }
                    else if (Gender == GenderDto.Female)
                    {
                        // Female games match against Team1.Id and Team2.Id and have no OneAndOne
                        // tier, so any count up to NumberOfTeamFoulsBeforeBonus gives no throws.
                        if (foul.TeamId == Team1.Id && Team1.Scoreboard.TeamFoulsCount > NumberOfTeamFoulsBeforeBonus)
                        {
                            return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
                        }
                        else if (foul.TeamId == Team2.Id && Team2.Scoreboard.TeamFoulsCount > NumberOfTeamFoulsBeforeBonus)
                        {
                            return new AwardedFreeThrowsModel(true, AwardedFreeThrows.Two);
                        }
                    }
                    // This is reached by counts below the thresholds, by an unmatched team, or by
                    // a Gender other than Male or Female.
                    return new AwardedFreeThrowsModel(false, AwardedFreeThrows.None);
                default:
                    return new AwardedFreeThrowsModel(false, AwardedFreeThrows.None);
            }
        }
        /// <summary>
        /// Lists the 28 subtypes whose case above can return true, including Personal and
        /// LooseBall, which do so only past a threshold.
        /// </summary>
        private readonly FoulSubtype[] _foulSubtypesFollowedByFreeThrow = 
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
            FoulSubtype.DelayBoundaryPlaneBenchTechnical,
            FoulSubtype.DelayCourtNotReadyBenchTechnical,
            FoulSubtype.DelayHuddlesBenchTechnical,
            FoulSubtype.DelayInterferingWithBallBenchTechnical,
            FoulSubtype.FakingBeingFouledBenchTechnical,
            FoulSubtype.ExcessiveTimeoutTechnical,
            FoulSubtype.TooManyPlayersParticipatingTechnical,
            FoulSubtype.PlayerTechnical,
            FoulSubtype.Shooting,
            FoulSubtype.Personal,
            FoulSubtype.LooseBall,
            FoulSubtype.Flagrant1,
            FoulSubtype.Flagrant2,
            FoulSubtype.Unsportsmanlike,
            FoulSubtype.Disqualifying,
            FoulSubtype.Intentional
        };

        /// <summary>
        /// Returns the field itself rather than a copy, so an element a caller overwrites is seen
        /// by every later call on this instance.
        /// </summary>
        public override FoulSubtype[] GetFoulSubtypesFollowedByFreeThrow()
        {
            return _foulSubtypesFollowedByFreeThrow;
        }
    }
}
