using System;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Officials;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Teams;
using Official = QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Officials.Official;
using Player = QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Teams.Player;

namespace QuadeTra.LiveStats.Football.InVenueFeed
{
   /// <summary>
   /// Maps domain enums and setup models to feed contract values; unmapped enum values throw
   /// ArgumentOutOfRangeException instead of passing through silently.
   /// </summary>
   public static class EventTranslator
    {
        /// <summary>
        /// Neutral venues have no home competitor, so the result is null rather than false.
        /// </summary>
        public static bool ?Translate(TeamAdvantage teamAdvantage) =>
            teamAdvantage switch
            {
                TeamAdvantage.IsNeutral => null,
                TeamAdvantage.IsHome => true,
                TeamAdvantage.IsAway => false,
                _ => throw new ArgumentOutOfRangeException($"Unknown {nameof(teamAdvantage)} value: {teamAdvantage}")
            };

        /// <summary>
        /// Inverse of the PeriodType overload below; adding a phase or period needs a case in both
        /// so round trips keep working.
        /// </summary>
        public static PeriodType Translate(PhaseType phaseType)
        {
            switch (phaseType)
            {
                case PhaseType.RegularTime: return PeriodType.Regular;
                case PhaseType.Overtime: return PeriodType.Overtime;
                case PhaseType.PenaltyShootout: return PeriodType.PenaltyShootout;
            }
            throw new ArgumentOutOfRangeException(nameof(phaseType), phaseType, null);
        }

        public static PhaseType Translate(PeriodType periodType)
        {
            switch (periodType)
            {
                case PeriodType.Regular: return PhaseType.RegularTime;
                case PeriodType.Overtime: return PhaseType.Overtime;
                case PeriodType.PenaltyShootout: return PhaseType.PenaltyShootout;
            }
            throw new ArgumentOutOfRangeException(nameof(periodType), periodType, null);
        }
        /// <summary>
        /// A missing team and TeamId.None both become null in the feed.
        /// </summary>
        public static int? Translate(TeamId? teamId)
        {
            if (teamId == null)
            {
                return null;
            }
            return Translate(teamId.Value);
        }

        /// <summary>
        /// Home is always 1 and Away always 2; None has no number.
        /// </summary>
        public static int? Translate(TeamId teamId)
        {
            switch (teamId)
            {
                case TeamId.None:
                    return null;
                case TeamId.Home:
                    return 1;
                case TeamId.Away:
                    return 2;
            }
            throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
        }

        /// <summary>
        /// Inverse of the TeamId overload: null gives TeamId.None, and any number other than 1 or 2
        /// throws, so 0 or 3 is rejected.
        /// </summary>
        public static TeamId Translate(int? teamNumber)
        {
            switch (teamNumber)
            {
                case null:
                    return TeamId.None;
                case 1:
                    return TeamId.Home;
                case 2:
                    return TeamId.Away;
            }
            throw new ArgumentOutOfRangeException(nameof(teamNumber), teamNumber, null);
        }

        /// <summary>
        /// PreGame, Early and TeamLate exist only as delay reasons; the remaining names are shared
        /// with interrupt reasons and map to the same QualifierName.
        /// </summary>
        public static QualifierName Translate(GameDelayReason gameDelayReason)
        {
            switch (gameDelayReason)
            {
                case GameDelayReason.PreGame:
                    return QualifierName.PreGame;
                case GameDelayReason.Early:
                    return QualifierName.Early;
                case GameDelayReason.TeamLate:
                    return QualifierName.TeamLate;
                case GameDelayReason.Equipment:
                    return QualifierName.Equipment;
                case GameDelayReason.Medical:
                    return QualifierName.Medical;
                case GameDelayReason.Spectator:
                    return QualifierName.Spectator;
                case GameDelayReason.Venue:
                    return QualifierName.Venue;
                case GameDelayReason.Weather:
                    return QualifierName.Weather;
                default:
                    throw new ArgumentOutOfRangeException(nameof(gameDelayReason), gameDelayReason, null);
            }
        }

        /// <summary>
        /// Violence and DrinksBreak exist only as interrupt reasons; the other cases share their
        /// QualifierName with delay reasons.
        /// </summary>
        public static QualifierName Translate(GameInterruptReason gameInterruptReason)
        {
            switch (gameInterruptReason)
            {
                case GameInterruptReason.Equipment:
                    return QualifierName.Equipment;
                case GameInterruptReason.Medical:
                    return QualifierName.Medical;
                case GameInterruptReason.Spectator:
                    return QualifierName.Spectator;
                case GameInterruptReason.Venue:
                    return QualifierName.Venue;
                case GameInterruptReason.Weather:
                    return QualifierName.Weather;
                case GameInterruptReason.Violence:
                    return QualifierName.Violence;
                case GameInterruptReason.DrinksBreak:
                    return QualifierName.DrinksBreak;
                default:
                    throw new ArgumentOutOfRangeException(nameof(gameInterruptReason), gameInterruptReason, null);
            }
        }
        
        /// <summary>
        /// Covers on-target, woodwork and off-target zones; the six on-target zones share
        /// QualifierValue members with GoalNetSection.
        /// </summary>
        public static QualifierValue Translate(ShotOutcomeZone shotOutcomeZone)
        {
            switch (shotOutcomeZone)
            {
                case ShotOutcomeZone.HighLeft:
                    return QualifierValue.HighLeft;
                case ShotOutcomeZone.HighCenter:
                    return QualifierValue.HighCenter;
                case ShotOutcomeZone.HighRight:
                    return QualifierValue.HighRight;
                case ShotOutcomeZone.LowLeft:
                    return QualifierValue.LowLeft;
                case ShotOutcomeZone.LowCenter:
                    return QualifierValue.LowCenter;
                case ShotOutcomeZone.LowRight:
                    return QualifierValue.LowRight;
                case ShotOutcomeZone.WoodWorkLeft:
                    return QualifierValue.WoodWorkLeft;
                case ShotOutcomeZone.WoodWorkHigh:
                    return QualifierValue.WoodWorkHigh;
                case ShotOutcomeZone.WoodWorkRight:
                    return QualifierValue.WoodWorkRight;
                case ShotOutcomeZone.OutLeft:
                    return QualifierValue.OutLeft;
                case ShotOutcomeZone.OutHighLeft:
                    return QualifierValue.OutHighLeft;
                case ShotOutcomeZone.OutHigh:
                    return QualifierValue.OutHigh;
                case ShotOutcomeZone.OutHighRight:
                    return QualifierValue.OutHighRight;
                case ShotOutcomeZone.OutRight:
                    return QualifierValue.OutRight;
                default:
                    throw new ArgumentOutOfRangeException(nameof(shotOutcomeZone), shotOutcomeZone, null);
            }
        }
        
        /// <summary>
        /// Direction of attack becomes the side of the action: right-to-left play is reported as
        /// Left. Unlike the other enum mappings, any unlisted value gives Unspecified rather than
        /// throwing.
        /// </summary>
        public static ActionSide Translate(AttackDirection attackDirection) =>
            attackDirection switch
            {
                AttackDirection.RightToLeft => ActionSide.Left,
                AttackDirection.LeftToRight => ActionSide.Right,
                _ => ActionSide.Unspecified
            };

        /// <summary>
        /// Only the six in-goal sections are valid here; they reuse the same QualifierValue members
        /// as the matching ShotOutcomeZone values.
        /// </summary>
        public static QualifierValue Translate(GoalNetSection goalNetSection)
        {
            switch (goalNetSection)
            {
                case GoalNetSection.HighLeft:
                    return QualifierValue.HighLeft;
                case GoalNetSection.HighCenter:
                    return QualifierValue.HighCenter;
                case GoalNetSection.HighRight:
                    return QualifierValue.HighRight;
                case GoalNetSection.LowLeft:
                    return QualifierValue.LowLeft;
                case GoalNetSection.LowCenter:
                    return QualifierValue.LowCenter;
                case GoalNetSection.LowRight:
                    return QualifierValue.LowRight;
                default:
                    throw new ArgumentOutOfRangeException(nameof(goalNetSection), goalNetSection, null);
            }
        }
       

        public static QualifierValue Translate(GoalScoringBodyPart bodyPart)
        {
            switch (bodyPart)
            {
                case GoalScoringBodyPart.RightFoot:
                    return QualifierValue.RightFoot;
                case GoalScoringBodyPart.LeftFoot:
                    return QualifierValue.LeftFoot;
                case GoalScoringBodyPart.Head:
                    return QualifierValue.Head;
                case GoalScoringBodyPart.Other:
                    return QualifierValue.Other;
                default:
                    throw new ArgumentOutOfRangeException(nameof(bodyPart), bodyPart, null);
            }
        }

        /// <summary>
        /// Null in gives null out. Name becomes FirstName and Surname becomes FamilyName, and
        /// likewise for the international variants.
        /// </summary>
        public static Official ?Translate(Domain.Events.Setup.Models.Official official)
        {
            if (official == null)
            {
                return null;
            }
            return new Official
            {
            PersonId = official.PersonId,
            ExternalId = official.ExternalId,
            FirstName = official.Name,
            FamilyName = official.Surname,
            NationalityCodeIoc = official.NationalityCodeIoc,
            NickName = official.NickName,
            InternationalFamilyName = official.InternationalSurname,
            InternationalFirstName = official.InternationalName
            };
        }

        /// <summary>
        /// Null in gives null out. IsHomeCompetitor comes from TeamAdvantage, so a neutral team
        /// gets null, and an unknown advantage value throws.
        /// </summary>
        public static TeamDetail ?Translate(TeamDetails teamDetails)
        {
            
            if (teamDetails == null)
            {
                return null;
            }

            return new TeamDetail
            {
                TeamName = teamDetails.Name,
                TeamId = teamDetails.DwhTeamId,
                TeamCode = teamDetails.ShortTeamCode,
                TeamCodeLong = teamDetails.LongTeamCode,
                IsExhibition = teamDetails.IsExhibitionGame,
                IsHomeCompetitor = Translate(teamDetails.TeamAdvantage)

            };
        }

        /// <summary>
        /// Null in gives null out; a staff type other than Coach or AssistantCoach throws while
        /// building the result.
        /// </summary>
        public static TeamOfficial ?Translate(Staff staff)
        {
            if (staff == null)
            {
                return null;
            }

            return new TeamOfficial
            {
                OfficialType = Translate(staff.Type),
                PersonId = staff.PersonId,
                ExternalId = staff.ExternalId,
                FirstName = staff.Name,
                FamilyName = staff.Surname,
                NationalityCodeIoc = staff.NationalityCodeIoc,
                NickName = staff.NickName,
                InternationalFamilyName = staff.InternationalSurname,
                InternationalFirstName = staff.InternationalName
            };
        }

        public static TeamOfficialType Translate(StaffType value)
        {
            switch (value)
            {
                case StaffType.Coach:
                    return TeamOfficialType.Coach;
                case StaffType.AssistantCoach:
                    return TeamOfficialType.AssistantCoach;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Unlike the other model overloads this one has no null check, so a null player throws
        /// NullReferenceException. Every translated player is marked Active, whatever the source
        /// data says.
        /// </summary>
        public static Player Translate(Domain.Events.Setup.Models.Player player)
        {
            return new Player
            {
                Pno = player.Id,
                Active = true,
                Captain = player.IsCaptain,
                Starter = player.IsStarter,
                ShirtNumber = player.PlayingNumber,
                PersonId = player.PersonId,
                ExternalId = player.ExternalId,
                FirstName = player.Name,
                FamilyName = player.Surname,
                NationalityCodeIoc = player.NationalityCodeIoc,
                NickName = player.NickName,
                InternationalFamilyName = player.InternationalSurname,
                InternationalFirstName = player.InternationalName
            };
        }
    }
}
