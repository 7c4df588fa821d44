/*
 * Converts play-by-play DTO enum values into the model's game-action enums through extension
 * methods. Each method is a switch that maps cases by matching name and throws
 * NotSupportedException for anything unlisted. The methods keep no state and do not depend on each
 * other. Four of them read the same ActionSubtypeDto, so the caller must pick the method that
 * matches the kind of action: Offensive is valid for both fouls and turnovers, while a value such
 * as HeldBall succeeds only in the jump ball mapping and throws elsewhere.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay
{
    using DataContracts;
    using Model.GameActions;

    /// <summary>
    /// Static with no fields, so it holds only extension methods and every call is independent of
    /// the others.
    /// </summary>
    internal static class Extensions
    {
        /// <summary>
        /// Only two- and three-point values map; every other ScoringPointsDto value falls through
        /// to the default and throws, including an integer cast to the enum that names no member.
        /// </summary>
        public static FieldGoalType ToFieldGoalType(this ScoringPointsDto points)
        {
            // Two maps to TwoPoints and Three to ThreePoints; the result is the model's field goal
            // type, not a point count.
            switch (points)
            {
                case ScoringPointsDto.Two:
                    return FieldGoalType.TwoPoints;
                case ScoringPointsDto.Three:
                    return FieldGoalType.ThreePoints;
                default:
                {
                    // The message uses the enum's ToString, so a defined member shows its name and
                    // an undefined cast value shows its number; for example, (ScoringPointsDto)7
                    // gives "7 is not supported".
                    throw new NotSupportedException($"{points} is not supported");
                }
            }
        }

        /// <summary>
        /// Maps a shot type DTO to a field goal subtype. None maps to None, meaning no subtype,
        /// rather than throwing.
        /// </summary>
        public static FieldGoalSubtype ToFieldGoalSubtype(this ShotTypeDto shotType)
        {
            switch (shotType)
            {
                // Without this case, a shot with no recorded type would fall to the default and
                // throw.
                case ShotTypeDto.None:
                    return FieldGoalSubtype.None;
                case ShotTypeDto.Dunk:
                    return FieldGoalSubtype.Dunk;
                case ShotTypeDto.Layup:
                    return FieldGoalSubtype.Layup;
                case ShotTypeDto.Fadeaway:
                    return FieldGoalSubtype.Fadeaway;
                case ShotTypeDto.TipIn:
                    return FieldGoalSubtype.TipIn;
                case ShotTypeDto.JumpShot:
                    return FieldGoalSubtype.JumpShot;
                case ShotTypeDto.AlleyOop:
                    return FieldGoalSubtype.AlleyOop;
                case ShotTypeDto.FloatingJumpShot:
                    return FieldGoalSubtype.FloatingJumpShot;
                case ShotTypeDto.FadeawayJumpShot:
                    return FieldGoalSubtype.FadeawayJumpShot;
                case ShotTypeDto.TurnaroundJumpShot:
                    return FieldGoalSubtype.TurnaroundJumpShot;
                case ShotTypeDto.StepBackJumpShot:
                    return FieldGoalSubtype.StepBackJumpShot;
                case ShotTypeDto.PullUpJumpShot:
                    return FieldGoalSubtype.PullUpJumpShot;
                case ShotTypeDto.HookShot:
                    return FieldGoalSubtype.HookShot;
                case ShotTypeDto.DrivingLayup:
                    return FieldGoalSubtype.DrivingLayup;
                // A value added to ShotTypeDto without a case here throws instead of mapping to
                // None, so the two enums have to be extended together.
                default:
                {
                    throw new NotSupportedException($"{shotType} is not supported");
                }
            }
        }

        #region Fouls

        /// <summary>
        /// Maps a foul subtype. None yields FoulType.None instead of throwing, so fouls
        /// without a subtype are accepted.
        /// </summary>
        public static FoulType ToFoulType(this ActionSubtypeDto subtype)
        {
            switch (subtype)
            {
                case ActionSubtypeDto.None:
                    return FoulType.None;
                case ActionSubtypeDto.Shooting:
                    return FoulType.Shooting;
                case ActionSubtypeDto.NonShooting:
                    return FoulType.NonShooting;
                case ActionSubtypeDto.Technical:
                    return FoulType.Technical;
                case ActionSubtypeDto.Offensive:
                    return FoulType.Offensive;
                case ActionSubtypeDto.Unsportsmanlike:
                    return FoulType.Unsportsmanlike;
                case ActionSubtypeDto.UnsportsmanlikeShooting:
                    return FoulType.UnsportsmanlikeShooting;
                case ActionSubtypeDto.Disqualifying:
                    return FoulType.Disqualifying;
                case ActionSubtypeDto.DisqualifyingShooting:
                    return FoulType.DisqualifyingShooting;
                case ActionSubtypeDto.BenchTechnical:
                    return FoulType.BenchTechnical;
                case ActionSubtypeDto.CoachTechnical:
                    return FoulType.CoachTechnical;
                case ActionSubtypeDto.CoachDisqualifying:
                    return FoulType.CoachDisqualifying;

                // Turnover, timeout and jump ball subtypes such as Travel, Full or HeldBall land
                // here and throw.
                default:
                {
                    throw new NotSupportedException($"{subtype} is not supported");
                }
            }
        }

        #endregion

        #region Turnovers

        /// <summary>
        /// Accepts None like the foul mapping does. Offensive is also accepted by ToFoulType, so
        /// the same DTO value becomes an offensive foul or an offensive turnover depending only on
        /// which method the caller invokes.
        /// </summary>
        public static TurnoverType ToTurnoverType(this ActionSubtypeDto subtype)
        {
            switch (subtype)
            {
                case ActionSubtypeDto.None:
                    return TurnoverType.None;
                case ActionSubtypeDto.OffensiveGoalTending:
                    return TurnoverType.OffensiveGoalTending;
                case ActionSubtypeDto.BallHandling:
                    return TurnoverType.BallHandling;
                case ActionSubtypeDto.BadPass:
                    return TurnoverType.BadPass;
                case ActionSubtypeDto.OverAndBack:
                    return TurnoverType.OverAndBack;
                case ActionSubtypeDto.BackCourt:
                    return TurnoverType.BackCourt;
                case ActionSubtypeDto.DoubleDribble:
                    return TurnoverType.DoubleDribble;
                case ActionSubtypeDto.OutofBounds:
                    return TurnoverType.OutofBounds;
                case ActionSubtypeDto.Travel:
                    return TurnoverType.Travel;
                case ActionSubtypeDto.ShotClock:
                    return TurnoverType.ShotClock;
                case ActionSubtypeDto.Defensive:
                    return TurnoverType.Defensive;
                case ActionSubtypeDto.Offensive:
                    return TurnoverType.Offensive;
                // Sec3 through Sec24 map one to one to the model members of the same names.
                case ActionSubtypeDto.Sec3:
                    return TurnoverType.Sec3;
                case ActionSubtypeDto.Sec5:
                    return TurnoverType.Sec5;
                case ActionSubtypeDto.Sec8:
                    return TurnoverType.Sec8;
                case ActionSubtypeDto.Sec24:
                    return TurnoverType.Sec24;
                // Other is an explicit value of its own; subtypes not listed above still throw
                // rather than being folded into Other.
                case ActionSubtypeDto.Other:
                    return TurnoverType.Other;
                default:
                {
                    throw new NotSupportedException($"{subtype} is not supported");
                }
            }
        }

        #endregion

        #region Timeout

        /// <summary>
        /// Only the four listed timeout kinds are accepted. None is not handled here and
        /// throws, unlike in the foul and turnover mappings.
        /// </summary>
        public static TimeoutType ToTimeoutType(this ActionSubtypeDto subtype)
        {
            // Foul and turnover subtypes such as Technical or Travel reach the default and throw,
            // so this must be called only for timeout actions.
            switch (subtype)
            {
                case ActionSubtypeDto.Full:
                    return TimeoutType.Full;
                case ActionSubtypeDto.Short:
                    return TimeoutType.Short;
                case ActionSubtypeDto.Officials:
                    return TimeoutType.Officials;
                case ActionSubtypeDto.Commercial:
                    return TimeoutType.Commercial;
                default:
                {
                    throw new NotSupportedException($"{subtype} is not supported");
                }
            }
        }

        #endregion

        #region Jumpball

        /// <summary>
        /// None is not handled, so a jump ball action without a situation subtype throws; only the
        /// five listed situations succeed.
        /// </summary>
        public static JumpballSituationType ToJumpballSituationType(this ActionSubtypeDto subtype)
        {
            switch (subtype)
            {
                case ActionSubtypeDto.HeldBall:
                    return JumpballSituationType.HeldBall;
                case ActionSubtypeDto.LodgedBall:
                    return JumpballSituationType.LodgedBall;
                case ActionSubtypeDto.ContestedRebound:
                    return JumpballSituationType.ContestedRebound;
                case ActionSubtypeDto.OutOfBoundsRebound:
                    return JumpballSituationType.OutOfBoundsRebound;
                case ActionSubtypeDto.OutOfBoundsLooseBall:
                    return JumpballSituationType.OutOfBoundsLooseBall;
                default:
                {
                    throw new NotSupportedException($"{subtype} is not supported");
                }
            }
        }

        #endregion
    }
}
