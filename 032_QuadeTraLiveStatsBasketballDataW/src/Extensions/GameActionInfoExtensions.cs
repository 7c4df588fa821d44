/*
 * Converts the live-stream DTO enums and court location of a basketball action into data-warehouse
 * forms: action subtypes, qualifiers, period types and court areas. Most conversions are
 * exhaustive switches that throw on a value they do not list. The ActionSubtypeDto conversions
 * instead are dictionary lookups that fall back to None or null. Turning one ActionSubtypeDto into
 * warehouse data means reading both ToDwhSubType and ToDwhQualifier on the same value: the subtype
 * map merges many inputs into one category, and the qualifier map keeps the detail. SetLocation is
 * the one member that writes into an object, and the class keeps no state beyond its static lookup
 * tables, built once on first use.
 */
using System.Collections.Generic;

using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions
{
    /// <summary>
    /// Static extension methods, so each conversion is called as if it were a member of the DTO or
    /// message, as in subtype.ToDwhSubType(). ToDwhSubType and ToDwhQualifier each have three
    /// overloads, and the compile-time type of the receiver decides which body runs.
    /// </summary>
    public static class GameActionInfoExtensions
    {
        /// <summary>
        /// Seven action types counted as administrative, tested by IsAdministrativeActionType. It
        /// is internal rather than private, so other code in the same assembly can read the set
        /// directly. As a HashSet it gives a constant-time Contains, and an ActionType not in the
        /// set counts as not administrative.
        /// </summary>
        internal static readonly HashSet<ActionType> AdministrativeActionTypes = new HashSet<ActionType>
        {
            ActionType.Status,
            ActionType.PeriodStatus,
            ActionType.ShotClock,
            ActionType.PossessionChange,
            ActionType.PossessionArrowChange,
            ActionType.CaptureStatus,
            ActionType.ClockModeChange,
        };

        /// <summary>
        /// This map is many-to-one and therefore lossy. For example, Shooting,
        /// NonShooting and DoublePersonal all become Personal, and
        /// Unsportsmanlike and UnsportsmanlikeShooting both become Unsportsmanlike. Where the
        /// distinction must survive, it is carried by _actionQualifierMappings under the same key.
        /// Keys must be unique, because a duplicate key makes the collection initializer throw when
        /// the class is first used.
        /// </summary>
        private static readonly Dictionary<ActionSubtypeDto, ActionSubtype> _actionSubtypeMappings =
            new Dictionary<ActionSubtypeDto, ActionSubtype>
            {
                { ActionSubtypeDto.None, ActionSubtype.None },
                { ActionSubtypeDto.Dunk, ActionSubtype.Dunk },
                { ActionSubtypeDto.Layup, ActionSubtype.Layup },
                { ActionSubtypeDto.Fadeaway, ActionSubtype.FadeAway },
                { ActionSubtypeDto.Tipin, ActionSubtype.TipIn },
                { ActionSubtypeDto.TipInLayup, ActionSubtype.TipInLayup },
                { ActionSubtypeDto.TipInDunk, ActionSubtype.TipInDunk },
                { ActionSubtypeDto.Jumpshot, ActionSubtype.JumpShot },
                { ActionSubtypeDto.Alleyoop, ActionSubtype.AlleyOop },
                { ActionSubtypeDto.AlleyOopDunk, ActionSubtype.AlleyOopDunk },
                { ActionSubtypeDto.ReverseLayup, ActionSubtype.ReverseLayup },
                { ActionSubtypeDto.EuroStep, ActionSubtype.EuroStep },

                // other
                { ActionSubtypeDto.OffensiveGoalTending, ActionSubtype.OffensiveGoalTending },
                { ActionSubtypeDto.BallHandling, ActionSubtype.BallHandling },
                { ActionSubtypeDto.BadPass, ActionSubtype.BadPass },
                { ActionSubtypeDto.OverAndBack, ActionSubtype.OverAndBack },
                { ActionSubtypeDto.BackCourt, ActionSubtype.BackCourt },
                { ActionSubtypeDto.DoubleDribble, ActionSubtype.DoubleDribble },
                { ActionSubtypeDto.OutofBounds, ActionSubtype.OutOfBounds },
                { ActionSubtypeDto.Travel, ActionSubtype.Travel },
                { ActionSubtypeDto.ShotClock, ActionSubtype.ShotClock },
                { ActionSubtypeDto.Defensive, ActionSubtype.Defensive },
                { ActionSubtypeDto.Offensive, ActionSubtype.Offensive },
                { ActionSubtypeDto.Sec3, ActionSubtype.Sec3 },
                { ActionSubtypeDto.Sec5, ActionSubtype.Sec5 },
                { ActionSubtypeDto.Sec8, ActionSubtype.Sec8 },
                { ActionSubtypeDto.Sec24, ActionSubtype.Sec24 },
                { ActionSubtypeDto.Other, ActionSubtype.Other },

                // fouls
                { ActionSubtypeDto.Shooting, ActionSubtype.Personal },
                { ActionSubtypeDto.NonShooting, ActionSubtype.Personal },
                { ActionSubtypeDto.DoublePersonal, ActionSubtype.Personal },
                { ActionSubtypeDto.Technical, ActionSubtype.Technical },
                { ActionSubtypeDto.TechnicalLifting, ActionSubtype.TechnicalLifting },
                { ActionSubtypeDto.Unsportsmanlike, ActionSubtype.Unsportsmanlike },
                { ActionSubtypeDto.UnsportsmanlikeShooting, ActionSubtype.Unsportsmanlike },
                { ActionSubtypeDto.Disqualifying, ActionSubtype.Disqualifying },
                { ActionSubtypeDto.DisqualifyingShooting, ActionSubtype.Disqualifying },
                { ActionSubtypeDto.BenchTechnical, ActionSubtype.BenchTechnical },
                { ActionSubtypeDto.CoachTechnical, ActionSubtype.CoachTechnical },
                { ActionSubtypeDto.CoachDisqualifying, ActionSubtype.CoachDisqualifying },

                // periods
                { ActionSubtypeDto.StartPeriod, ActionSubtype.StartPeriod },

                // end period team action
                { ActionSubtypeDto.Won, ActionSubtype.Won },
                { ActionSubtypeDto.Lost, ActionSubtype.Lost },

                // jump
                { ActionSubtypeDto.HeldBall, ActionSubtype.HeldBall },
                { ActionSubtypeDto.ContestedRebound, ActionSubtype.HeldBall },
                { ActionSubtypeDto.LodgedBall, ActionSubtype.LodgedBall },
                { ActionSubtypeDto.OutOfBoundsRebound, ActionSubtype.OutOfBoundsRebound },
                { ActionSubtypeDto.OutOfBoundsLooseBall, ActionSubtype.OutOfBounds },
                { ActionSubtypeDto.BlockTieUp, ActionSubtype.BlockTieUp },

                // substitution
                { ActionSubtypeDto.In, ActionSubtype.In },
                { ActionSubtypeDto.Out, ActionSubtype.Out },

                // time out
                { ActionSubtypeDto.Full, ActionSubtype.Full },
                { ActionSubtypeDto.Short, ActionSubtype.Short },
                { ActionSubtypeDto.Officials, ActionSubtype.Officials },
                { ActionSubtypeDto.Commercial, ActionSubtype.Commercial },

                { ActionSubtypeDto.LostBall, ActionSubtype.LostBall },
                { ActionSubtypeDto.Dribbling, ActionSubtype.Dribbling },
                { ActionSubtypeDto.Sec10BackCourt, ActionSubtype.Sec10BackCourt },
                { ActionSubtypeDto.LaneViolation, ActionSubtype.LaneViolation },

                // manual actions
                { ActionSubtypeDto.Personal, ActionSubtype.Personal },
                { ActionSubtypeDto.LooseBall, ActionSubtype.Personal },
                { ActionSubtypeDto.Flagrant1, ActionSubtype.Personal },
                { ActionSubtypeDto.Flagrant2, ActionSubtype.Personal },

                // manual fouls
                { ActionSubtypeDto.ClassATechnical, ActionSubtype.Technical },
                { ActionSubtypeDto.ClassACoachTechnical, ActionSubtype.CoachTechnical },
                { ActionSubtypeDto.ClassABenchTechnical, ActionSubtype.BenchTechnical },
                { ActionSubtypeDto.ClassBTechnical, ActionSubtype.AdministrativeTechnical },
                { ActionSubtypeDto.ClassBCoachTechnical, ActionSubtype.AdministrativeTechnical },
                { ActionSubtypeDto.ClassBBenchTechnical, ActionSubtype.AdministrativeTechnical },
                { ActionSubtypeDto.AdministrativeTechnical, ActionSubtype.AdministrativeTechnical },
                { ActionSubtypeDto.DoubleTechnical, ActionSubtype.Technical },
                { ActionSubtypeDto.DoubleCoachTechnical, ActionSubtype.CoachTechnical },
                { ActionSubtypeDto.DoubleBenchTechnical, ActionSubtype.BenchTechnical },
                { ActionSubtypeDto.Flagrant2Technical, ActionSubtype.Technical },
                { ActionSubtypeDto.ContactDeadBallTechnical, ActionSubtype.Technical },
                { ActionSubtypeDto.IndirectCoachTechnical, ActionSubtype.AdministrativeTechnical },
                { ActionSubtypeDto.DirectCoachTechnical, ActionSubtype.CoachTechnical },
                { ActionSubtypeDto.PlayerTechnical, ActionSubtype.Technical },

                { ActionSubtypeDto.Intentional, ActionSubtype.Intentional },
                { ActionSubtypeDto.ThrowIn, ActionSubtype.ThrowIn },

                // fouls
                { ActionSubtypeDto.DelayHuddlesBenchTechnical, ActionSubtype.BenchTechnical },
                { ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical, ActionSubtype.BenchTechnical },
                { ActionSubtypeDto.DelayCourtNotReadyBenchTechnical, ActionSubtype.BenchTechnical },
                { ActionSubtypeDto.DelayInterferingWithBallBenchTechnical, ActionSubtype.BenchTechnical },
                { ActionSubtypeDto.FakingBeingFouledBenchTechnical, ActionSubtype.BenchTechnical },
                { ActionSubtypeDto.ExcessiveTimeoutTechnical, ActionSubtype.BenchTechnical },
                { ActionSubtypeDto.TooManyPlayersParticipatingTechnical, ActionSubtype.BenchTechnical },
                { ActionSubtypeDto.Flagrant, ActionSubtype.Flagrant },
                { ActionSubtypeDto.TechnicalCategory1, ActionSubtype.Technical },
                { ActionSubtypeDto.TechnicalCategory2, ActionSubtype.Technical },
                { ActionSubtypeDto.Disruptive, ActionSubtype.Disruptive },
                { ActionSubtypeDto.FlagrantShooting, ActionSubtype.Flagrant },
                { ActionSubtypeDto.DisruptiveShooting, ActionSubtype.Disruptive },
                { ActionSubtypeDto.BenchTechnicalCategory1, ActionSubtype.BenchTechnical },
                { ActionSubtypeDto.CoachTechnicalCategory1, ActionSubtype.CoachTechnical }
            };


        /// <summary>
        /// Returns true only for the seven types in AdministrativeActionTypes. For example,
        /// ShotClock gives true, while any type not listed gives false and raises no exception.
        /// </summary>
        public static bool IsAdministrativeActionType(this ActionType type)
        {
            return AdministrativeActionTypes.Contains(type);
        }

        /// <summary>
        /// Looks up the subtype in _actionSubtypeMappings and returns ActionSubtype.None for a key
        /// that is not there, so an unmapped value does not throw. ActionSubtypeDto.None also maps
        /// to None, so a None result cannot tell an explicit None from a missing entry. For
        /// example, Shooting returns Personal, and a value absent from the table returns None.
        /// </summary>
        public static ActionSubtype ToDwhSubType(this ActionSubtypeDto subtype)
        {
            return _actionSubtypeMappings.GetValueOrDefault(subtype, ActionSubtype.None);
        }

        /// <summary>
        /// Qualifiers are keyed by the same ActionSubtypeDto as _actionSubtypeMappings and are read
        /// together with it: the subtype gives the broad category and the qualifier the detail. For
        /// example, ClassATechnical becomes Technical with ClassA, while DoubleTechnical becomes
        /// Technical with Double. Only subtypes listed here get a qualifier.
        /// </summary>
        private static readonly Dictionary<ActionSubtypeDto, ActionQualifier> _actionQualifierMappings =
            new Dictionary<ActionSubtypeDto, ActionQualifier>
            {
                // foul qualifier
                { ActionSubtypeDto.Shooting, ActionQualifier.Shooting },
                { ActionSubtypeDto.ClassATechnical, ActionQualifier.ClassA },
                { ActionSubtypeDto.ClassACoachTechnical, ActionQualifier.ClassA },
                { ActionSubtypeDto.ClassABenchTechnical, ActionQualifier.ClassA },
                { ActionSubtypeDto.ClassBTechnical, ActionQualifier.ClassB },
                { ActionSubtypeDto.ClassBCoachTechnical, ActionQualifier.CoachClassB },
                { ActionSubtypeDto.ClassBBenchTechnical, ActionQualifier.BenchClassB },
                {
                    ActionSubtypeDto.AdministrativeTechnical, ActionQualifier.Administrative
                },
                {
                    ActionSubtypeDto.DoubleTechnical, ActionQualifier.Double
                },
                {
                    ActionSubtypeDto.DoubleCoachTechnical, ActionQualifier.Double
                },
                {
                    ActionSubtypeDto.DoubleBenchTechnical, ActionQualifier.Double
                },
                {
                    ActionSubtypeDto.Flagrant2Technical, ActionQualifier.Flagrant2
                },
                {
                    ActionSubtypeDto.ContactDeadBallTechnical, ActionQualifier.ContactDeadBall
                },
                {
                    ActionSubtypeDto.IndirectCoachTechnical, ActionQualifier.CoachIndirect
                },
                {
                    ActionSubtypeDto.DirectCoachTechnical, ActionQualifier.Direct
                },
                {
                    ActionSubtypeDto.LooseBall, ActionQualifier.LooseBall
                },
                {
                    ActionSubtypeDto.Flagrant1, ActionQualifier.Flagrant1
                },
                {
                    ActionSubtypeDto.Flagrant2, ActionQualifier.Flagrant2
                },
                {
                    ActionSubtypeDto.DoublePersonal, ActionQualifier.Double
                },
                {
                    ActionSubtypeDto.DelayHuddlesBenchTechnical, ActionQualifier.DelayHuddles
                },
                {
                    ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical, ActionQualifier.DelayBoundaryPlane
                },
                {
                    ActionSubtypeDto.DelayCourtNotReadyBenchTechnical, ActionQualifier.DelayCourtNotReady
                },
                {
                    ActionSubtypeDto.DelayInterferingWithBallBenchTechnical, ActionQualifier.DelayInterferingWithBall
                },
                {
                    ActionSubtypeDto.FakingBeingFouledBenchTechnical, ActionQualifier.FakingBeingFouled
                },
                {
                    ActionSubtypeDto.ExcessiveTimeoutTechnical, ActionQualifier.ExcessiveTimeout
                },
                {
                    ActionSubtypeDto.TooManyPlayersParticipatingTechnical, ActionQualifier.TooManyPlayersParticipating
                },
                {
                    ActionSubtypeDto.TechnicalCategory1, ActionQualifier.Category1
                },
                {
                    ActionSubtypeDto.TechnicalCategory2, ActionQualifier.Category2
                },
                {
                    ActionSubtypeDto.FlagrantShooting, ActionQualifier.Shooting
                },
                {
                    ActionSubtypeDto.DisruptiveShooting, ActionQualifier.Shooting
                },
                {
                    ActionSubtypeDto.BenchTechnicalCategory1, ActionQualifier.Category1
                },
                {
                    ActionSubtypeDto.CoachTechnicalCategory1, ActionQualifier.Category1
                }
            };

        /// <summary>
        /// Returns null for every subtype not in _actionQualifierMappings, and null is a normal
        /// result here, not an error. For example, NonShooting yields Personal with no
        /// qualifier, while Shooting yields Personal with Shooting.
        /// </summary>
        public static ActionQualifier? ToDwhQualifier(this ActionSubtypeDto subtype)
        {
            // TryGetValue does the lookup and the read in one step, so a missing key leads to the
            // null return rather than a KeyNotFoundException.
            if (_actionQualifierMappings.TryGetValue(subtype, out var qualifier))
            {
                return qualifier;
            }
            // Reached for each subtype without a qualifier entry, for example None, Dunk or
            // NonShooting.
            return null;
        }

        /// <summary>
        /// Only IsOvertime is consulted: true yields Overtime and false yields Regular, so no other
        /// PeriodType can come from here. The method dereferences period directly, so a null period
        /// throws NullReferenceException.
        /// </summary>
        public static PeriodType GetPeriodType(this PeriodInfoDto period)
        {
            return period.IsOvertime ? PeriodType.Overtime : PeriodType.Regular;
        }

        /// <summary>
        /// Converts a ShotTypeDto by an exhaustive switch, unlike the dictionary-based
        /// ActionSubtypeDto overload, so an unlisted value throws instead of becoming None. Most
        /// cases map to the target of the same name. The targets DrivingLayup, FloatingJumpShot,
        /// PullUpJumpShot, StepBackJumpShot, TurnaroundJumpShot, HookShot and WrongBasket never
        /// appear as values in _actionSubtypeMappings, so these subtypes arise only from shot
        /// types.
        /// </summary>
        public static ActionSubtype ToDwhSubType(this ShotTypeDto shotType)
        {
            switch (shotType)
            {
                // None is a listed case, so an unset shot type is accepted and does not fall
                // through to the throwing default.
                case ShotTypeDto.None:
                    return ActionSubtype.None;
                case ShotTypeDto.Dunk:
                    return ActionSubtype.Dunk;
                case ShotTypeDto.Layup:
                    return ActionSubtype.Layup;
                case ShotTypeDto.DrivingLayup:
                    return ActionSubtype.DrivingLayup;
                case ShotTypeDto.ReverseLayup:
                    return ActionSubtype.ReverseLayup;
                case ShotTypeDto.EuroStep:
                    return ActionSubtype.EuroStep;
                case ShotTypeDto.AlleyOopDunk:
                    return ActionSubtype.AlleyOopDunk;
                case ShotTypeDto.Fadeaway:
                    return ActionSubtype.FadeAway;
                case ShotTypeDto.TipIn:
                    return ActionSubtype.TipIn;
                case ShotTypeDto.TipInLayup:
                    return ActionSubtype.TipInLayup;
                case ShotTypeDto.TipInDunk:
                    return ActionSubtype.TipInDunk;
                case ShotTypeDto.JumpShot:
                    return ActionSubtype.JumpShot;
                // FadeawayJumpShot has no target of its own and shares FadeAway, so the two cannot
                // be told apart after conversion.
                case ShotTypeDto.FadeawayJumpShot:
                    return ActionSubtype.FadeAway;
                case ShotTypeDto.FloatingJumpShot:
                    return ActionSubtype.FloatingJumpShot;
                case ShotTypeDto.PullUpJumpShot:
                    return ActionSubtype.PullUpJumpShot;
                case ShotTypeDto.StepBackJumpShot:
                    return ActionSubtype.StepBackJumpShot;
                case ShotTypeDto.TurnaroundJumpShot:
                    return ActionSubtype.TurnaroundJumpShot;
                case ShotTypeDto.AlleyOop:
                    return ActionSubtype.AlleyOop;
                case ShotTypeDto.HookShot:
                    return ActionSubtype.HookShot;
                case ShotTypeDto.WrongBasket:
                    return ActionSubtype.WrongBasket;
                default:
                {
                    // Reached for any ShotTypeDto value without a case, including an integer cast
                    // to the enum. The exception carries the parameter name and the offending
                    // value.
                    throw new System.ArgumentOutOfRangeException(nameof(shotType), shotType, null);
                }
            }
        }

        /// <summary>
        /// The parameter is nullable, and a missing challenge subtype yields None; a non-null value
        /// with no case throws ArgumentOutOfRangeException. Some targets are renamed rather than
        /// copied: for example, FreeThrowShooter becomes FreeThrow and InvolvementInActOfViolence
        /// becomes Violence.
        /// </summary>
        public static ActionSubtype ToDwhSubType(this HeadCoachChallengeSubTypeDto? type)
        {
            switch (type)
            {
            // The null pattern matches when the nullable has no value. It must be listed because
            // the default branch would otherwise throw for it.
            case null:
                return ActionSubtype.None;
            case HeadCoachChallengeSubTypeDto.GameOrShotClock:
                return ActionSubtype.GameOrShotClock;
            case HeadCoachChallengeSubTypeDto.TwoPoints:
                return ActionSubtype.TwoPoints;
            case HeadCoachChallengeSubTypeDto.ThreePoints:
                return ActionSubtype.ThreePoints;
            case HeadCoachChallengeSubTypeDto.FreeThrowShooter:
                return ActionSubtype.FreeThrow;
            case HeadCoachChallengeSubTypeDto.OutOfBounds:
                return ActionSubtype.OutOfBounds;
            case HeadCoachChallengeSubTypeDto.Foul:
                return ActionSubtype.Foul;
            case HeadCoachChallengeSubTypeDto.GoalTendingOrBasketInterference:
                // GoalTendingOrBasketInterference becomes the shorter GoalOrInterference target.
                return ActionSubtype.GoalOrInterference;
            case HeadCoachChallengeSubTypeDto.InvolvementInActOfViolence:
                return ActionSubtype.Violence;
            case HeadCoachChallengeSubTypeDto.Possession:
                return ActionSubtype.Possession;
            case HeadCoachChallengeSubTypeDto.BackcourtViolation:
                return ActionSubtype.BackcourtViolation;
            default:
                throw new System.ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        /// <summary>
        /// Maps an interruption reason to a non-null qualifier through an exhaustive switch. It has
        /// no None or Undefined case, so the input must be one of the six listed reasons. Anything
        /// else throws InvalidOperationException rather than ArgumentOutOfRangeException.
        /// Equipment, Venue, Spectator, Weather and Medical reuse the same qualifiers as the
        /// start-delay converter below.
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
                case MatchInterruptionReasonDto.PlayUnderReview:
                    return ActionQualifier.PlayUnderReview;
                default:
                    // The interpolated message embeds the enum value, which prints as its name, or
                    // as the bare number for a value with no name.
                    throw new System.InvalidOperationException($"Match interruption reason {reason} cannot be converted to dwh qualifier.");
            }
        }

        /// <summary>
        /// Start-delay reasons share five qualifiers with interruption reasons (Equipment, Venue,
        /// Weather, Spectator and Medical), so the qualifier alone does not show which converter
        /// produced it. PreviousGame, TeamLate and Early come only from here. Any value outside the
        /// eight listed throws InvalidOperationException.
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
                case MatchStartDelayReasonDto.Equipment:
                    return ActionQualifier.Equipment;
                case MatchStartDelayReasonDto.Venue:
                    return ActionQualifier.Venue;
                case MatchStartDelayReasonDto.Weather:
                    return ActionQualifier.Weather;
                case MatchStartDelayReasonDto.Spectator:
                    return ActionQualifier.Spectator;
                case MatchStartDelayReasonDto.Medical:
                    return ActionQualifier.Medical;
                default:
                    throw new System.InvalidOperationException($"Match start delay reason {reason} cannot be converted to dwh qualifier.");
            }
        }

        /// <summary>
        /// Private, so it is reached only through SetLocation. Each case maps to the area of the
        /// same name. Undefined is a listed case, so it passes through as ActionArea.Undefined,
        /// while an unlisted enum value throws.
        /// </summary>
        private static ActionArea ToDwhActionArea(this CourtAreaDto area)
        {
            switch (area)
            {
                case CourtAreaDto.Undefined:
                    return ActionArea.Undefined;
                case CourtAreaDto.UnderBasket:
                    return ActionArea.UnderBasket;
                case CourtAreaDto.InThePaint:
                    return ActionArea.InThePaint;
                case CourtAreaDto.InsideRightWing:
                    return ActionArea.InsideRightWing;
                case CourtAreaDto.InsideRight:
                    return ActionArea.InsideRight;
                case CourtAreaDto.InsideCenter:
                    return ActionArea.InsideCenter;
                case CourtAreaDto.InsideLeft:
                    return ActionArea.InsideLeft;
                case CourtAreaDto.InsideLeftWing:
                    return ActionArea.InsideLeftWing;
                case CourtAreaDto.OutsideRightWing:
                    return ActionArea.OutsideRightWing;
                case CourtAreaDto.OutsideRight:
                    return ActionArea.OutsideRight;
                case CourtAreaDto.OutsideCenter:
                    return ActionArea.OutsideCenter;
                case CourtAreaDto.OutsideLeft:
                    return ActionArea.OutsideLeft;
                case CourtAreaDto.OutsideLeftWing:
                    return ActionArea.OutsideLeftWing;
                case CourtAreaDto.BackCourt:
                    return ActionArea.BackCourt;
                default:
                    // This exception propagates out of SetLocation after X and Y have already been
                    // written. A caller that catches it therefore holds a message with the new
                    // coordinates and its previous Area.
                    throw new System.InvalidOperationException($"{nameof(CourtAreaDto)} value {area} cannot be converted to {nameof(ActionArea)}.");
            }
        }

        /// <summary>
        /// Writes X, Y and Area on the given message in place and returns nothing. Both branches
        /// set all three fields, so values from an earlier call do not survive unless the area
        /// conversion throws. A null actionMessage throws NullReferenceException at the first
        /// assignment, since an extension method receives a null receiver without any check.
        /// </summary>
        public static void SetLocation(this ActionMessage actionMessage, CourtLocationInfoDto location)
        {
            // A null location puts the action at the origin with an Undefined area. This gives the
            // same result as a location whose X and Y are null and whose Area is Undefined.
            if (location == null)
            {
                actionMessage.X = 0;
                actionMessage.Y = 0;
                actionMessage.Area = ActionArea.Undefined;
            }
            else
            {
                // Each coordinate falls back to 0 on its own, so a location with X null and Y 7
                // gives X 0 and Y 7. A stored 0 therefore cannot be told apart from a missing
                // coordinate.
                actionMessage.X = location.X ?? 0;
                actionMessage.Y = location.Y ?? 0;
                // Area is converted last; ToDwhActionArea decides which values throw.
                actionMessage.Area = location.Area.ToDwhActionArea();
            }
        }
    }
}
