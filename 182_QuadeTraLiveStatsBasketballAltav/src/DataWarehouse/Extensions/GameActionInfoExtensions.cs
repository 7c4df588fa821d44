/*
 * Converts live-stats contract values (action subtypes, shot types, match interruption and
 * start-delay reasons, court areas and period info) into the data-warehouse live-stream enums, and
 * fills the location fields of an action message. Every member is a static extension method, and
 * the class holds no mutable instance state. The two lookup collections are static readonly
 * fields, built once when the class is first used. Most conversions throw on a value they do not
 * list instead of falling back to a default. A null location and a None shot type are the
 * exceptions: they give neutral values. SetLocation is the only member that writes to an object,
 * and it sends the court area through the private area conversion.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts;
using ActionType = QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts.ActionType;
using CourtAreaDto = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.CourtAreaDto;
using PeriodType = QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts.PeriodType;
using ShotTypeDto = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.ShotTypeDto;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.Extensions
{
    public static class GameActionInfoExtensions
    {
        /// <summary>
        /// The set is internal, so other code in this assembly can share it and does not need to
        /// repeat the list. Lookups are hash-based, and their cost does not grow with the number of
        /// entries.
        /// </summary>
        internal static readonly HashSet<ActionType> AdministrativeActionTypes = new HashSet<ActionType>
        {
            ActionType.Status,
            ActionType.PeriodStatus,
            ActionType.ShotClock,
            ActionType.PossessionChange,
            ActionType.PossessionArrowChange,
            ActionType.CaptureStatus,
        };

        /// <summary>
        /// Returns true only for the six action types in AdministrativeActionTypes. For example,
        /// ShotClock and CaptureStatus give true, and every other action type gives false. The
        /// method never throws.
        /// </summary>
        public static bool IsAdministrativeActionType(this ActionType type)
        {
            return AdministrativeActionTypes.Contains(type);
        }

        /// <summary>
        /// Several source subtypes fold into one target here, so the mapping cannot be reversed.
        /// Shooting and non-shooting fouls map to Personal, the shooting variants to their foul,
        /// ContestedRebound maps to HeldBall, and both out-of-bounds jump balls map to OutofBounds.
        /// </summary>
        private static readonly Dictionary<ActionSubtypeDto, ActionSubtype> ActionSubtypeMappings = new Dictionary<ActionSubtypeDto, ActionSubtype>
        {
            { ActionSubtypeDto.None, ActionSubtype.None },
            { ActionSubtypeDto.Dunk, ActionSubtype.Dunk },
            { ActionSubtypeDto.Layup, ActionSubtype.Layup },
            { ActionSubtypeDto.Fadeaway, ActionSubtype.Fadeaway },
            { ActionSubtypeDto.Tipin, ActionSubtype.Tipin },
            { ActionSubtypeDto.Jumpshot, ActionSubtype.Jumpshot },
            { ActionSubtypeDto.Alleyoop, ActionSubtype.Alleyoop },
            { ActionSubtypeDto.OffensiveGoalTending, ActionSubtype.OffensiveGoalTending },
            { ActionSubtypeDto.BallHandling, ActionSubtype.BallHandling },
            { ActionSubtypeDto.BadPass, ActionSubtype.BadPass },
            { ActionSubtypeDto.OverAndBack, ActionSubtype.OverAndBack },
            { ActionSubtypeDto.BackCourt, ActionSubtype.BackCourt },
            { ActionSubtypeDto.DoubleDribble, ActionSubtype.DoubleDribble },
            { ActionSubtypeDto.OutofBounds, ActionSubtype.OutofBounds },
            { ActionSubtypeDto.Travel, ActionSubtype.Travel },
            { ActionSubtypeDto.ShotClock, ActionSubtype.ShotClock },
            { ActionSubtypeDto.Defensive, ActionSubtype.Defensive },
            { ActionSubtypeDto.Offensive, ActionSubtype.Offensive },
            { ActionSubtypeDto.Sec3, ActionSubtype.Sec3 },
            { ActionSubtypeDto.Sec5, ActionSubtype.Sec5 },
            { ActionSubtypeDto.Sec8, ActionSubtype.Sec8 },
            { ActionSubtypeDto.Sec24, ActionSubtype.Sec24 },
            { ActionSubtypeDto.Other, ActionSubtype.Other },
            { ActionSubtypeDto.NonShooting, ActionSubtype.Personal },
            { ActionSubtypeDto.Shooting, ActionSubtype.Personal },
            { ActionSubtypeDto.Technical, ActionSubtype.Technical },
            { ActionSubtypeDto.Unsportsmanlike, ActionSubtype.Unsportsmanlike },
            { ActionSubtypeDto.UnsportsmanlikeShooting, ActionSubtype.Unsportsmanlike },
            { ActionSubtypeDto.Disqualifying, ActionSubtype.Disqualifying },
            { ActionSubtypeDto.DisqualifyingShooting, ActionSubtype.Disqualifying },
            { ActionSubtypeDto.BenchTechnical, ActionSubtype.BenchTechnical },
            { ActionSubtypeDto.CoachTechnical, ActionSubtype.CoachTechnical },
            { ActionSubtypeDto.CoachDisqualifying, ActionSubtype.CoachDisqualifying },
            { ActionSubtypeDto.StartPeriod, ActionSubtype.StartPeriod },
            { ActionSubtypeDto.Won, ActionSubtype.Won },
            { ActionSubtypeDto.Lost, ActionSubtype.Lost },
            { ActionSubtypeDto.HeldBall, ActionSubtype.HeldBall },
            { ActionSubtypeDto.ContestedRebound, ActionSubtype.HeldBall },
            { ActionSubtypeDto.LodgedBall, ActionSubtype.LodgedBall },
            { ActionSubtypeDto.OutOfBoundsRebound, ActionSubtype.OutofBounds },
            { ActionSubtypeDto.OutOfBoundsLooseBall, ActionSubtype.OutofBounds },
            { ActionSubtypeDto.In, ActionSubtype.In },
            { ActionSubtypeDto.Out, ActionSubtype.Out },
            { ActionSubtypeDto.Full, ActionSubtype.Full },
            { ActionSubtypeDto.Short, ActionSubtype.Short },
            { ActionSubtypeDto.Officials, ActionSubtype.Officials },
            { ActionSubtypeDto.Commercial, ActionSubtype.Commercial },
        };

        /// <summary>
        /// Converts through the ActionSubtypeMappings dictionary, so more than one input can give
        /// the same result. For example, Shooting and NonShooting both give Personal, and
        /// ContestedRebound gives HeldBall.
        /// </summary>
        public static ActionSubtype ToDwhSubType(this ActionSubtypeDto subtype)
        {
            // TryGetValue is used so that a subtype missing from the dictionary reaches the
            // explicit throw below. Without it, the indexer would raise a KeyNotFoundException
            // with a less specific message.
            if (!ActionSubtypeMappings.TryGetValue(subtype, out var dwhSubtype))
            {
                // An unmapped subtype, such as a DTO value added later without a dictionary entry,
                // stops the conversion here. It is never silently mapped to None.
                throw new InvalidOperationException($"Subtype {subtype} cannot be converted to dwh subtype");
            }

            return dwhSubtype;
        }

        /// <summary>
        /// Only two results are possible. An overtime period gives Overtime, and any other period,
        /// including one with default settings, gives Regular.
        /// </summary>
        public static PeriodType GetPeriodType(this PeriodInfoDto period)
        {
            return period.IsOvertime ? PeriodType.Overtime : PeriodType.Regular;
        }

        /// <summary>
        /// JumpShot becomes Jumpshot and FadeawayJumpShot becomes Fadeaway, while the other jump
        /// shots keep their own jump-shot subtypes. None becomes None rather than failing.
        /// </summary>
        public static ActionSubtype ToDwhSubType(this ShotTypeDto shotType)
        {
            // An unlisted shot type raises ArgumentOutOfRangeException, which carries the bad
            // value. The subtype dictionary conversion raises InvalidOperationException instead,
            // so a caller handling one of them does not catch the other.
            switch (shotType)
            {
                case ShotTypeDto.None: return ActionSubtype.None;
                case ShotTypeDto.Dunk: return ActionSubtype.Dunk;
                case ShotTypeDto.Layup: return ActionSubtype.Layup;
                // DrivingLayup keeps its own subtype and is not merged into Layup.
                case ShotTypeDto.DrivingLayup: return ActionSubtype.DrivingLayup;
                case ShotTypeDto.Fadeaway: return ActionSubtype.Fadeaway;
                case ShotTypeDto.TipIn: return ActionSubtype.Tipin;
                case ShotTypeDto.TurnaroundJumpShot: return ActionSubtype.TurnaroundJumpshot;
                case ShotTypeDto.FadeawayJumpShot: return ActionSubtype.Fadeaway;
                case ShotTypeDto.FloatingJumpShot: return ActionSubtype.FloatingJumpshot;
                case ShotTypeDto.PullUpJumpShot: return ActionSubtype.PullupJumpshot;
                case ShotTypeDto.StepBackJumpShot: return ActionSubtype.StepbackJumpshot;
                case ShotTypeDto.JumpShot: return ActionSubtype.Jumpshot;
                case ShotTypeDto.AlleyOop: return ActionSubtype.Alleyoop;
                case ShotTypeDto.HookShot: return ActionSubtype.Hookshot;
                default:
                    // The exception records the parameter name and the value it received, and it
                    // passes no custom message.
                    throw new ArgumentOutOfRangeException(nameof(shotType), shotType, null);
            }
        }

        /// <summary>
        /// Maps exactly five interruption reasons one to one onto qualifiers of the same name. Any
        /// other reason, including a default or None value if the enum defines one, ends in the
        /// throw below.
        /// </summary>
        public static ActionQualifier ToDwhQualifier(this MatchInterruptionReasonDto reason)
        {
            switch (reason)
            {
                case MatchInterruptionReasonDto.Equipment:
                    return ActionQualifier.Equipment;
                case MatchInterruptionReasonDto.Venue:
                    return ActionQualifier.Venue;
                case MatchInterruptionReasonDto.Spectator:
                    return ActionQualifier.Spectator;
                case MatchInterruptionReasonDto.Weather:
                    return ActionQualifier.Weather;
                case MatchInterruptionReasonDto.Medical:
                    return ActionQualifier.Medical;
                default:
                    // The message includes the reason value, so the unconverted input can be seen
                    // from the exception alone.
                    throw new InvalidOperationException($"Match interruption reason {reason} cannot be converted to dwh qualifier.");
            }
        }

        /// <summary>
        /// Maps only the three start-delay reasons listed: PreviousGame, TeamLate and Early. Every
        /// other value throws.
        /// </summary>
        public static ActionQualifier ToDwhQualifier(this MatchStartDelayReasonDto reason)
        {
            switch (reason)
            {
                case MatchStartDelayReasonDto.PreviousGame:
                    return ActionQualifier.PreviousGame;
                case MatchStartDelayReasonDto.TeamLate:
                    return ActionQualifier.TeamLate;
                case MatchStartDelayReasonDto.Early:
                    return ActionQualifier.Early;
                default:
                    throw new InvalidOperationException($"Match start delay reason {reason} cannot be converted to dwh qualifier.");
            }
        }

        /// <summary>
        /// This method is private and is reached only through SetLocation. Undefined is a valid
        /// input here and maps to Undefined, so only values missing from the switch throw.
        /// </summary>
        private static ActionArea ToDwhActionArea(this CourtAreaDto area)
        {
            switch (area)
            {
                case CourtAreaDto.Undefined: return ActionArea.Undefined;
                case CourtAreaDto.UnderBasket: return ActionArea.UnderBasket;
                case CourtAreaDto.InThePaint: return ActionArea.InThePaint;
                case CourtAreaDto.InsideRightWing: return ActionArea.InsideRightWing;
                case CourtAreaDto.InsideRight: return ActionArea.InsideRight;
                case CourtAreaDto.InsideCenter: return ActionArea.InsideCenter;
                case CourtAreaDto.InsideLeft: return ActionArea.InsideLeft;
                case CourtAreaDto.InsideLeftWing: return ActionArea.InsideLeftWing;
                case CourtAreaDto.OutsideRightWing: return ActionArea.OutsideRightWing;
                case CourtAreaDto.OutsideRight: return ActionArea.OutsideRight;
                case CourtAreaDto.OutsideCenter: return ActionArea.OutsideCenter;
                case CourtAreaDto.OutsideLeft: return ActionArea.OutsideLeft;
                case CourtAreaDto.OutsideLeftWing: return ActionArea.OutsideLeftWing;
                case CourtAreaDto.BackCourt: return ActionArea.BackCourt;
                // The message names both enum types and the bad value, so a failed conversion can
                // be told apart from the other converters' errors.
                default: throw new InvalidOperationException($"{nameof(CourtAreaDto)} value {area} cannot be converted to {nameof(ActionArea)}.");
            }
        }

        /// <summary>
        /// Overwrites all three location fields on every call, so a message that is reused never
        /// keeps coordinates or an area from an earlier action.
        /// </summary>
        public static void SetLocation(this ActionMessage actionMessage, CourtLocationInfoDto location)
        {
            // A missing location is treated as "no position". The message gets the origin (0, 0)
            // and the Undefined area instead of raising an error.
            if (location == null)
            {
                actionMessage.X = 0;
                actionMessage.Y = 0;
                actionMessage.Area = ActionArea.Undefined;
                return;
            }

            // The coordinates are copied exactly as given, with no scaling or range check. A
            // location of (25, 40) becomes X = 25 and Y = 40.
            actionMessage.X = location.X;
            actionMessage.Y = location.Y;
            // The area is converted last, after X and Y are set. If the area conversion throws,
            // the message keeps the new coordinates alongside whatever area it held before the
            // call.
            actionMessage.Area = location.Area.ToDwhActionArea();
        }
    }
}
