using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay
{
    using DataContracts;
    using Model.GameActions;

    /// <summary>
    /// Maps basketball data-contract values onto play-by-play model enums. Every mapping throws
    /// NotSupportedException for any value it does not list, so adding a DTO member requires adding
    /// a case here.
    /// </summary>
    internal static class Extensions
    {
        /// <summary>
        /// Only two- and three-point values map to a field goal type. Any other value, such as a
        /// one-point value if the DTO has one, throws.
        /// </summary>
        public static FieldGoalType ToFieldGoalType(this ScoringPointsDto points)
        {
            switch (points)
            {
                case ScoringPointsDto.TwoPoints:
                    return FieldGoalType.TwoPoints;
                case ScoringPointsDto.ThreePoints:
                    return FieldGoalType.ThreePoints;
                default:
                {
                    throw new NotSupportedException($"{points} is not supported");
                }
            }
        }

        /// <summary>
        /// Maps a shot type DTO to a field goal subtype. Regular maps to None, meaning no subtype,
        /// rather than throwing.
        /// </summary>
        public static FieldGoalSubtype ToFieldGoalSubtype(this ShotTypeDto shotType)
        {
            switch (shotType)
            {
                case ShotTypeDto.Regular:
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
                // The DTO names are shortened forms. Floating, Fade, Turnaround, StepBack and
                // Pullup all map to the jump shot variants of the subtype.
                case ShotTypeDto.Floating:
                    return FieldGoalSubtype.FloatingJumpShot;
                case ShotTypeDto.Fade:
                    return FieldGoalSubtype.FadeawayJumpShot;
                case ShotTypeDto.Turnaround:
                    return FieldGoalSubtype.TurnaroundJumpShot;
                case ShotTypeDto.StepBack:
                    return FieldGoalSubtype.StepBackJumpShot;
                case ShotTypeDto.Pullup:
                    return FieldGoalSubtype.PullUpJumpShot;
                case ShotTypeDto.Hook:
                    return FieldGoalSubtype.HookShot;
                // Driving maps specifically to a driving layup, not to a generic driving shot.
                case ShotTypeDto.Driving:
                    return FieldGoalSubtype.DrivingLayup;
                default:
                {
                    throw new NotSupportedException($"{shotType} is not supported");
                }
            }
        }

        #region Fouls

        /// <summary>
        /// Maps a foul subtype. NoSubType yields FoulType.None instead of throwing, so fouls
        /// without a subtype are accepted.
        /// </summary>
        public static FoulType ToFoulType(this ActionSubtypeDto subtype)
        {
            switch (subtype)
            {
                case ActionSubtypeDto.NoSubType:
                    return FoulType.None;
                case ActionSubtypeDto.Shooting:
                    return FoulType.Shooting;
                case ActionSubtypeDto.NonShoot:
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
                // The model has no separate head coach value, so head coach technicals are counted
                // as coach technicals. Converting back cannot tell the two apart.
                case ActionSubtypeDto.HeadCoachTechnical:
                    return FoulType.CoachTechnical;

                default:
                {
                    throw new NotSupportedException($"{subtype} is not supported");
                }
            }
        }

        #endregion

        #region Turnovers

        /// <summary>
        /// Maps a turnover subtype. This uses the same ActionSubtypeDto as fouls, so Offensive is
        /// valid for both conversions and yields a different enum in each.
        /// </summary>
        public static TurnoverType ToTurnoverType(this ActionSubtypeDto subtype)
        {
            switch (subtype)
            {
                case ActionSubtypeDto.NoSubType:
                    return TurnoverType.None;
                // Goal tending as a turnover is always treated as offensive goal tending.
                case ActionSubtypeDto.GoalTending:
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
                case ActionSubtypeDto.OutOfBounds:
                    return TurnoverType.OutofBounds;
                case ActionSubtypeDto.Traveling:
                    return TurnoverType.Travel;
                case ActionSubtypeDto.ShotClock:
                    return TurnoverType.ShotClock;
                case ActionSubtypeDto.Defensive:
                    return TurnoverType.Defensive;
                case ActionSubtypeDto.Offensive:
                    return TurnoverType.Offensive;
                // The Throw3, Throw5, Throw8 and Throw24 DTO values map to the 3, 5, 8 and 24
                // second violations respectively.
                case ActionSubtypeDto.Throw3:
                    return TurnoverType.Sec3;
                case ActionSubtypeDto.Throw5:
                    return TurnoverType.Sec5;
                case ActionSubtypeDto.Throw8:
                    return TurnoverType.Sec8;
                case ActionSubtypeDto.Throw24:
                    return TurnoverType.Sec24;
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
        /// Only the four listed timeout kinds are accepted. NoSubType is not handled here and
        /// throws, unlike in the foul and turnover mappings.
        /// </summary>
        public static TimeoutType ToTimeoutType(this ActionSubtypeDto subtype)
        {
            switch (subtype)
            {
                case ActionSubtypeDto.Full:
                    return TimeoutType.Full;
                case ActionSubtypeDto.Short:
                    return TimeoutType.Short;
                case ActionSubtypeDto.Official:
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
        /// Only the center jump-ball subtypes listed below are supported. Any other subtype throws.
        /// </summary>
        public static JumpballSituationType ToJumpballSituationType(this ActionSubtypeDto subtype)
        {
            switch (subtype)
            {
                case ActionSubtypeDto.CenterHeldBall:
                    return JumpballSituationType.HeldBall;
                case ActionSubtypeDto.CenterLodgedBall:
                    return JumpballSituationType.LodgedBall;
                case ActionSubtypeDto.CenterMiscRebound:
                    return JumpballSituationType.ContestedRebound;
                case ActionSubtypeDto.CenterOutOfBoundRebound:
                    return JumpballSituationType.OutOfBoundsRebound;
                case ActionSubtypeDto.CenterOutOfBoundLooseBall:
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
