/*
 * Converts values between domain event enums and models and the in-venue feed contracts, with many
 * of the methods written as extension methods and the overload picked by the argument type. Most
 * enum mappings are switches that throw ArgumentOutOfRangeException for any member they don't
 * list, so adding an enum member needs a matching case here. Phase and period, and team id and
 * team number, are mapped in both directions and must stay inverse. The official, staff and team
 * model translators return null for null input, while the player translator builds its result
 * without checking for null. TeamDetail and TeamOfficial reuse the TeamAdvantage and StaffType
 * mappings for their nested fields.
 */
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
   public static class EventTranslator
    {
        /// <summary>
        /// Feeds IsHomeCompetitor: None gives null (no home side), Home gives true, and Away gives
        /// false.
        /// </summary>
        public static bool ?Translate(TeamAdvantage teamAdvantage) =>
            teamAdvantage switch
            {
                TeamAdvantage.None => null,
                TeamAdvantage.Home => true,
                TeamAdvantage.Away => false,
                _ => throw new ArgumentOutOfRangeException($"Unknown {nameof(teamAdvantage)} value: {teamAdvantage}")
            };

        /// <summary>
        /// This is the inverse of the PeriodType overload below, so ExtraTime turns into Overtime
        /// and back into ExtraTime. Both switches must change together or the round trip breaks.
        /// </summary>
        public static PeriodType Translate(this PhaseType phaseType)
        {
            switch (phaseType)
            {
                case PhaseType.Regular: return PeriodType.Regular;
                case PhaseType.ExtraTime: return PeriodType.Overtime;
                case PhaseType.Shootout: return PeriodType.PenaltyShootout;
            }
            // Reached only when none of the three cases returned, which means a value outside
            // Regular, ExtraTime and Shootout.
            throw new ArgumentOutOfRangeException(nameof(phaseType), phaseType, null);
        }

        public static PhaseType Translate(PeriodType periodType)
        {
            switch (periodType)
            {
                case PeriodType.Regular: return PhaseType.Regular;
                case PeriodType.Overtime: return PhaseType.ExtraTime;
                case PeriodType.PenaltyShootout: return PhaseType.Shootout;
            }
            throw new ArgumentOutOfRangeException(nameof(periodType), periodType, null);
        }
        /// <summary>
        /// A null argument returns null without reaching the switch, so both a null TeamId? and
        /// TeamId.None come out as null.
        /// </summary>
        public static int? Translate(this TeamId? teamId)
        {
            if (teamId == null)
            {
                return null;
            }
            return Translate(teamId.Value);
        }

        /// <summary>
        /// TeamOne is always 1 and TeamTwo always 2; None has no number.
        /// </summary>
        public static int? Translate(this TeamId teamId)
        {
            // Any other value, such as an integer cast to TeamId, falls through to the throw.
            switch (teamId)
            {
                case TeamId.None:
                    return null;
                case TeamId.TeamOne:
                    return 1;
                case TeamId.TeamTwo:
                    return 2;
            }
            throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
        }

        /// <summary>
        /// Inverse of the TeamId mapping: TeamTwo gives 2, and 2 gives TeamTwo again. Null gives
        /// None, and any other number, such as 0 or 3, throws.
        /// </summary>
        public static TeamId Translate(this int? teamNumber)
        {
            switch (teamNumber)
            {
                case null:
                    return TeamId.None;
                case 1:
                    return TeamId.TeamOne;
                case 2:
                    return TeamId.TeamTwo;
            }
            throw new ArgumentOutOfRangeException(nameof(teamNumber), teamNumber, null);
        }

        /// <summary>
        /// PreviousGame maps to PreGame, and every other listed reason maps to the qualifier of the
        /// same name.
        /// </summary>
        public static QualifierName Translate(this GameDelayReason gameDelayReason)
        {
            switch (gameDelayReason)
            {
                case GameDelayReason.PreviousGame:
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
        /// Shares qualifier names with the delay reasons, so Equipment from either enum gives
        /// QualifierName.Equipment. Only these five values are handled here, and any other value
        /// throws.
        /// </summary>
        public static QualifierName Translate(this GameInterruptReason gameInterruptReason)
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
                default:
                    throw new ArgumentOutOfRangeException(nameof(gameInterruptReason), gameInterruptReason, null);
            }
        }
        
        /// <summary>
        /// Top becomes High and Bottom becomes Low, so GoalNetTopLeft gives HighLeft. That is the
        /// same value GoalNetSection.TopLeft gives below, and keeping the two maps in step keeps
        /// goal placement qualifiers consistent.
        /// </summary>
        public static QualifierValue Translate(this ShotOutcomeZone shotOutcomeZone)
        {
            switch (shotOutcomeZone)
            {
                case ShotOutcomeZone.GoalNetTopLeft:
                    return QualifierValue.HighLeft;
                case ShotOutcomeZone.GoalNetTopCenter:
                    return QualifierValue.HighCenter;
                case ShotOutcomeZone.GoalNetTopRight:
                    return QualifierValue.HighRight;
                case ShotOutcomeZone.GoalNetBottomLeft:
                    return QualifierValue.LowLeft;
                case ShotOutcomeZone.GoalNetBottomCenter:
                    return QualifierValue.LowCenter;
                case ShotOutcomeZone.GoalNetBottomRight:
                    return QualifierValue.LowRight;
                case ShotOutcomeZone.WoodworkLeft:
                    return QualifierValue.WoodWorkLeft;
                case ShotOutcomeZone.WoodworkTop:
                    return QualifierValue.WoodWorkHigh;
                case ShotOutcomeZone.WoodworkRight:
                    return QualifierValue.WoodWorkRight;
                case ShotOutcomeZone.OutLeft:
                    return QualifierValue.OutLeft;
                case ShotOutcomeZone.OutLeftTop:
                    return QualifierValue.OutHighLeft;
                case ShotOutcomeZone.OutTop:
                    return QualifierValue.OutHigh;
                case ShotOutcomeZone.OutRightTop:
                    return QualifierValue.OutHighRight;
                case ShotOutcomeZone.OutRight:
                    return QualifierValue.OutRight;
                default:
                    throw new ArgumentOutOfRangeException(nameof(shotOutcomeZone), shotOutcomeZone, null);
            }
        }
        
        /// <summary>
        /// Unlike the other enum mappings, this one never throws: any value other than ToLeft or
        /// ToRight becomes ActionSide.Unspecified.
        /// </summary>
        public static ActionSide Translate(this AttackDirection attackDirection) =>
            attackDirection switch
            {
                AttackDirection.ToLeft => ActionSide.Left,
                AttackDirection.ToRight => ActionSide.Right,
                _ => ActionSide.Unspecified
            };

        /// <summary>
        /// Covers only the six goal-mouth sections, matching the goal-net cases of the
        /// ShotOutcomeZone mapping.
        /// </summary>
        public static QualifierValue Translate(this GoalNetSection goalNetSection)
        {
            switch (goalNetSection)
            {
                case GoalNetSection.TopLeft:
                    return QualifierValue.HighLeft;
                case GoalNetSection.TopCenter:
                    return QualifierValue.HighCenter;
                case GoalNetSection.TopRight:
                    return QualifierValue.HighRight;
                case GoalNetSection.BottomLeft:
                    return QualifierValue.LowLeft;
                case GoalNetSection.BottomCenter:
                    return QualifierValue.LowCenter;
                case GoalNetSection.BottomRight:
                    return QualifierValue.LowRight;
                default:
                    throw new ArgumentOutOfRangeException(nameof(goalNetSection), goalNetSection, null);
            }
        }
       

        /// <summary>
        /// Each listed body part maps to the qualifier of the same name, and any other value
        /// throws.
        /// </summary>
        public static QualifierValue Translate(this GoalScoringBodyPart bodyPart)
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
        /// The parameter is fully qualified because the Official alias in this file names the feed
        /// contract type. Name fills FirstName, Surname fills FamilyName, and the international
        /// names follow the same pairing.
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
        /// DwhTeamId becomes the contract TeamId. IsHomeCompetitor is null when the team has no
        /// advantage, and an unknown TeamAdvantage throws from the nested translation.
        /// </summary>
        public static TeamDetail ?Translate(this TeamDetails teamDetails)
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
        /// A non-null staff member can still throw when its Type is neither Coach nor
        /// AssistantCoach, because OfficialType goes through the StaffType mapping.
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

        /// <summary>
        /// Only the two staff types shown are supported, and any other value throws.
        /// </summary>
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
        /// The caller must pass a non-null player, because its properties are read directly. Every
        /// translated player is marked Active, and the domain Id becomes Pno.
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
