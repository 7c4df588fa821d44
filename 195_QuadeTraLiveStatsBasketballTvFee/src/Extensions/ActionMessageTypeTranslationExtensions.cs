/*
 * Translates data-contract enum values (court locations, court areas, action subtypes, shot types,
 * substitution types and score statuses) and TV feed match and period statuses into the TV feed's
 * ActionSide, ActionArea and ActionSubType values. Every translation except the score-status one
 * is an extension method that looks its input up in a static table. The tables are built once,
 * when the class is first used, and each method returns Unspecified when its input has no entry.
 * Match and period statuses are translated two ways. The administrative tables keep each status as
 * the subtype of the same name. The game tables fold statuses into Start or End. No call order is
 * needed, because the methods only read the tables.
 */
namespace QuadeTra.LiveStats.Basketball.TvFeed.Extensions
{
    using System.Collections.Generic;
    using QuadeTra.LiveStats.Basketball.DataContracts;
    using Events = QuadeTra.LiveStats.Basketball.DataContracts.Events;
    using TvFeed = QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;

    /// <summary>
    /// The tables are internal, so other code in the same assembly can read them directly as well
    /// as through these methods. The class keeps no other state, and each method depends only on
    /// its argument.
    /// </summary>
    public static class ActionMessageTypeTranslationExtensions
    {
        /// <summary>
        /// Undefined maps to Unspecified. ToActionSide also returns Unspecified for any value
        /// missing from this table, so the explicit entry and the fallback give the same result.
        /// </summary>
        internal static readonly Dictionary<Events.LocationDto, TvFeed.ActionSide> LocationToActionSideDictionary =
            new Dictionary<Events.LocationDto, TvFeed.ActionSide>
            {
                {Events.LocationDto.Undefined, TvFeed.ActionSide.Unspecified},
                {Events.LocationDto.Left, TvFeed.ActionSide.Left},
                {Events.LocationDto.Right, TvFeed.ActionSide.Right}
            };

        /// <summary>
        /// This is the administrative period translation, and every listed status keeps its name.
        /// It includes Pending, which the game period table below leaves out.
        /// </summary>
        internal static readonly Dictionary<TvFeed.PeriodStatus, TvFeed.ActionSubType>
            PeriodStatusToActionAdminSubTypeDictionary =
                new Dictionary<TvFeed.PeriodStatus, TvFeed.ActionSubType>
                {
                    {TvFeed.PeriodStatus.Unspecified, TvFeed.ActionSubType.Unspecified},
                    {TvFeed.PeriodStatus.Pending, TvFeed.ActionSubType.Pending},
                    {TvFeed.PeriodStatus.Started, TvFeed.ActionSubType.Started},
                    {TvFeed.PeriodStatus.Ended, TvFeed.ActionSubType.Ended},
                    {TvFeed.PeriodStatus.Confirmed, TvFeed.ActionSubType.Confirmed}
                };

        /// <summary>
        /// Each match status maps to the subtype of the same name. That includes Ready and
        /// PeriodBreak, which have no entry in the game match table.
        /// </summary>
        internal static readonly Dictionary<TvFeed.MatchStatus, TvFeed.ActionSubType>
            MatchStatusToActionAdminSubTypeDictionary =
                new Dictionary<TvFeed.MatchStatus, TvFeed.ActionSubType>
                {
                    {TvFeed.MatchStatus.Unspecified, TvFeed.ActionSubType.Unspecified},
                    {TvFeed.MatchStatus.Ready, TvFeed.ActionSubType.Ready},
                    {TvFeed.MatchStatus.InProgress, TvFeed.ActionSubType.InProgress},
                    {TvFeed.MatchStatus.PeriodBreak, TvFeed.ActionSubType.PeriodBreak},
                    {TvFeed.MatchStatus.Interrupted, TvFeed.ActionSubType.Interrupted},
                    {TvFeed.MatchStatus.Cancelled, TvFeed.ActionSubType.Cancelled},
                    {TvFeed.MatchStatus.Finished, TvFeed.ActionSubType.Finished},
                    {TvFeed.MatchStatus.Protested, TvFeed.ActionSubType.Protested},
                    {TvFeed.MatchStatus.Complete, TvFeed.ActionSubType.Complete},
                    {TvFeed.MatchStatus.Rescheduled, TvFeed.ActionSubType.Rescheduled},
                    {TvFeed.MatchStatus.Delayed, TvFeed.ActionSubType.Delayed},
                };

        /// <summary>
        /// Statuses collapse into Start or End. Started gives Start, while both Ended and Confirmed
        /// give End, so the two cannot be told apart from the result. Pending has no entry, so it
        /// comes back as Unspecified, the same as Unspecified itself.
        /// </summary>
        internal static readonly Dictionary<TvFeed.PeriodStatus, TvFeed.ActionSubType>
            PeriodStatusToActionGameSubTypeDictionary =
                new Dictionary<TvFeed.PeriodStatus, TvFeed.ActionSubType>
                {
                    {TvFeed.PeriodStatus.Unspecified, TvFeed.ActionSubType.Unspecified},
                    {TvFeed.PeriodStatus.Started, TvFeed.ActionSubType.Start},
                    {TvFeed.PeriodStatus.Ended, TvFeed.ActionSubType.End},
                    {TvFeed.PeriodStatus.Confirmed, TvFeed.ActionSubType.End}
                };

        /// <summary>
        /// InProgress is the only status that yields Start, and every other listed status yields
        /// End. Ready and PeriodBreak are absent. For example, MatchStatus.PeriodBreak misses in
        /// TryGetValue and returns Unspecified from ToActionGameSubType, while the administrative
        /// table turns it into PeriodBreak.
        /// </summary>
        internal static readonly Dictionary<TvFeed.MatchStatus, TvFeed.ActionSubType>
            MatchStatusToActionGameSubTypeDictionary =
                new Dictionary<TvFeed.MatchStatus, TvFeed.ActionSubType>
                {
                    {TvFeed.MatchStatus.Unspecified, TvFeed.ActionSubType.Unspecified},
                    {TvFeed.MatchStatus.InProgress, TvFeed.ActionSubType.Start},
                    {TvFeed.MatchStatus.Interrupted, TvFeed.ActionSubType.End},
                    {TvFeed.MatchStatus.Cancelled, TvFeed.ActionSubType.End},
                    {TvFeed.MatchStatus.Finished, TvFeed.ActionSubType.End},
                    {TvFeed.MatchStatus.Protested, TvFeed.ActionSubType.End},
                    {TvFeed.MatchStatus.Complete, TvFeed.ActionSubType.End},
                    {TvFeed.MatchStatus.Rescheduled, TvFeed.ActionSubType.End},
                    {TvFeed.MatchStatus.Delayed, TvFeed.ActionSubType.End},
                };


        /// <summary>
        /// Only In and Out are listed, and any other substitution value falls back to Unspecified.
        /// The results match the In and Out entries of the action-subtype table, so both input
        /// types give the same subtype for a substitution.
        /// </summary>
        internal static readonly Dictionary<SubstitutionTypeDto, TvFeed.ActionSubType>
            SubstitutionTypeToActionSubTypeDictionary =
                new Dictionary<SubstitutionTypeDto, TvFeed.ActionSubType>
                {
                    {SubstitutionTypeDto.In, TvFeed.ActionSubType.In},
                    {SubstitutionTypeDto.Out, TvFeed.ActionSubType.Out},
                };

        /// <summary>
        /// Each court area maps to the ActionArea of the same name, and Undefined maps to
        /// Unspecified. A key listed twice in any of these collection initializers makes Add throw
        /// while the static fields are set up. The class's type initializer then fails, and every
        /// member of the class throws from then on.
        /// </summary>
        internal static readonly Dictionary<CourtAreaDto, TvFeed.ActionArea> CourtAreaToActionAreaDictionary =
            new Dictionary<CourtAreaDto, TvFeed.ActionArea>
            {
                {
                    CourtAreaDto.Undefined,
                    TvFeed.ActionArea.Unspecified
                },
                {
                    CourtAreaDto.UnderBasket,
                    TvFeed.ActionArea.UnderBasket
                },
                {
                    CourtAreaDto.InThePaint,
                    TvFeed.ActionArea.InThePaint
                },
                {
                    CourtAreaDto.InsideRightWing,
                    TvFeed.ActionArea.InsideRightWing
                },
                {
                    CourtAreaDto.InsideRight,
                    TvFeed.ActionArea.InsideRight
                },
                {
                    CourtAreaDto.InsideCenter,
                    TvFeed.ActionArea.InsideCenter
                },
                {
                    CourtAreaDto.InsideLeft,
                    TvFeed.ActionArea.InsideLeft
                },
                {
                    CourtAreaDto.InsideLeftWing,
                    TvFeed.ActionArea.InsideLeftWing
                },
                {
                    CourtAreaDto.OutsideRightWing,
                    TvFeed.ActionArea.OutsideRightWing
                },
                {
                    CourtAreaDto.OutsideRight,
                    TvFeed.ActionArea.OutsideRight
                },
                {
                    CourtAreaDto.OutsideCenter,
                    TvFeed.ActionArea.OutsideCenter
                },
                {
                    CourtAreaDto.OutsideLeft,
                    TvFeed.ActionArea.OutsideLeft
                },
                {
                    CourtAreaDto.OutsideLeftWing,
                    TvFeed.ActionArea.OutsideLeftWing
                },
                {
                    CourtAreaDto.BackCourt,
                    TvFeed.ActionArea.BackCourt
                }
            };

        /// <summary>
        /// Several source subtypes share one target. Shooting and NonShooting both become Personal,
        /// UnsportsmanlikeShooting becomes Unsportsmanlike, and DisqualifyingShooting becomes
        /// Disualifying, so the shooting distinction is not carried in the result. The Sec3, Sec5,
        /// Sec8 and Sec24 values map to spelled-out target names, and None becomes Unspecified. Any
        /// value without an entry returns Unspecified rather than throwing.
        /// </summary>
        internal static readonly Dictionary<ActionSubtypeDto, TvFeed.ActionSubType>
            ActionSubtypeDtoToActionSubTypeDictionary =
                new Dictionary<ActionSubtypeDto, TvFeed.ActionSubType>
                {
                    {
                        ActionSubtypeDto.None,
                        TvFeed.ActionSubType.Unspecified
                    },
                    {
                        ActionSubtypeDto.Dunk,
                        TvFeed.ActionSubType.Dunk
                    },
                    {
                        ActionSubtypeDto.Layup,
                        TvFeed.ActionSubType.Layup
                    },
                    {
                        ActionSubtypeDto.Fadeaway,
                        TvFeed.ActionSubType.FadeAway
                    },
                    {
                        ActionSubtypeDto.Tipin,
                        TvFeed.ActionSubType.TipIn
                    },
                    {
                        ActionSubtypeDto.Jumpshot,
                        TvFeed.ActionSubType.JumpShot
                    },
                    {
                        ActionSubtypeDto.Alleyoop,
                        TvFeed.ActionSubType.AlleyOop
                    },
                    {
                        ActionSubtypeDto.OffensiveGoalTending,
                        TvFeed.ActionSubType.OffensiveGoalTending
                    },
                    {
                        ActionSubtypeDto.BallHandling,
                        TvFeed.ActionSubType.BallHandling
                    },
                    {
                        ActionSubtypeDto.BadPass,
                        TvFeed.ActionSubType.BadPass
                    },
                    {
                        ActionSubtypeDto.OverAndBack,
                        TvFeed.ActionSubType.OverAndBack
                    },
                    {
                        ActionSubtypeDto.BackCourt,
                        TvFeed.ActionSubType.BackCourt
                    },
                    {
                        ActionSubtypeDto.DoubleDribble,
                        TvFeed.ActionSubType.DoubleDribble
                    },
                    {
                        ActionSubtypeDto.OutofBounds,
                        TvFeed.ActionSubType.OutOfBounds
                    },
                    {
                        ActionSubtypeDto.Travel,
                        TvFeed.ActionSubType.Travel
                    },
                    {
                        ActionSubtypeDto.ShotClock,
                        TvFeed.ActionSubType.ShotClock
                    },
                    {
                        ActionSubtypeDto.Defensive,
                        TvFeed.ActionSubType.Defensive
                    },
                    {
                        ActionSubtypeDto.Offensive,
                        TvFeed.ActionSubType.Offensive
                    },
                    {
                        ActionSubtypeDto.Sec3,
                        TvFeed.ActionSubType.ThreeSecond
                    },
                    {
                        ActionSubtypeDto.Sec5,
                        TvFeed.ActionSubType.FiveSecond
                    },
                    {
                        ActionSubtypeDto.Sec8,
                        TvFeed.ActionSubType.EightSecond
                    },
                    {
                        ActionSubtypeDto.Sec24,
                        TvFeed.ActionSubType.TwentyFourSecond
                    },
                    {
                        ActionSubtypeDto.Other,
                        TvFeed.ActionSubType.Other
                    },
                    {
                        ActionSubtypeDto.Personal,
                        TvFeed.ActionSubType.Personal
                    },
                    {
                        ActionSubtypeDto.Shooting,
                        TvFeed.ActionSubType.Personal
                    },
                    {
                        ActionSubtypeDto.NonShooting,
                        TvFeed.ActionSubType.Personal
                    },
                    {
                        ActionSubtypeDto.Technical,
                        TvFeed.ActionSubType.Technical
                    },
                    {
                        ActionSubtypeDto.Unsportsmanlike,
                        TvFeed.ActionSubType.Unsportsmanlike
                    },
                    {
                        ActionSubtypeDto.Disqualifying,
                        TvFeed.ActionSubType.Disualifying
                    },
                    {
                        ActionSubtypeDto.UnsportsmanlikeShooting,
                        TvFeed.ActionSubType.Unsportsmanlike
                    },
                    {
                        ActionSubtypeDto.DisqualifyingShooting,
                        TvFeed.ActionSubType.Disualifying
                    },

                    {
                        ActionSubtypeDto.BenchTechnical,
                        TvFeed.ActionSubType.BenchTechnical
                    },
                    {
                        ActionSubtypeDto.CoachTechnical,
                        TvFeed.ActionSubType.CoachTechnical
                    },
                    {
                        ActionSubtypeDto.CoachDisqualifying,
                        TvFeed.ActionSubType.CoachDisqualifying
                    },
                    {
                        ActionSubtypeDto.StartPeriod,
                        TvFeed.ActionSubType.StartPeriod
                    },
                    {
                        ActionSubtypeDto.Won,
                        TvFeed.ActionSubType.Won
                    },
                    {
                        ActionSubtypeDto.Lost,
                        TvFeed.ActionSubType.Lost
                    },

                    {
                        ActionSubtypeDto.HeldBall,
                        TvFeed.ActionSubType.HeldBall
                    },
                    {
                        ActionSubtypeDto.LodgedBall,
                        TvFeed.ActionSubType.LodgedBall
                    },
                    {
                        ActionSubtypeDto.In,
                        TvFeed.ActionSubType.In
                    },
                    {
                        ActionSubtypeDto.Out,
                        TvFeed.ActionSubType.Out
                    },
                    {
                        ActionSubtypeDto.Full,
                        TvFeed.ActionSubType.Full
                    },
                    {
                        ActionSubtypeDto.Short,
                        TvFeed.ActionSubType.Short
                    },
                    {
                        ActionSubtypeDto.Officials,
                        TvFeed.ActionSubType.Officials
                    },
                    {
                        ActionSubtypeDto.Commercial,
                        TvFeed.ActionSubType.Commercial
                    },
                    {
                        ActionSubtypeDto.LostBall,
                        TvFeed.ActionSubType.LostBall
                    },
                    {
                        ActionSubtypeDto.Dribbling,
                        TvFeed.ActionSubType.Dribbling
                    },
                    {
                        ActionSubtypeDto.Sec10BackCourt,
                        TvFeed.ActionSubType.Sec10BackCourt
                    },
                    {
                        ActionSubtypeDto.LaneViolation,
                        TvFeed.ActionSubType.LaneViolation
                    },
                    {
                        ActionSubtypeDto.ClassATechnical,
                        TvFeed.ActionSubType.ClassATechnical
                    },
                    {
                        ActionSubtypeDto.ClassBTechnical,
                        TvFeed.ActionSubType.ClassBTechnical
                    },
                    {
                        ActionSubtypeDto.AdministrativeTechnical,
                        TvFeed.ActionSubType.AdministrativeTechnical
                    },
                    {
                        ActionSubtypeDto.DoubleTechnical,
                        TvFeed.ActionSubType.DoubleTechnical
                    },
                    {
                        ActionSubtypeDto.Flagrant2Technical,
                        TvFeed.ActionSubType.Flagrant2Technical
                    },
                    {
                        ActionSubtypeDto.ContactDeadBallTechnical,
                        TvFeed.ActionSubType.ContactDeadBallTechnical
                    },
                    {
                        ActionSubtypeDto.IndirectCoachTechnical,
                        TvFeed.ActionSubType.IndirectCoachTechnical
                    },
                    {
                        ActionSubtypeDto.DirectCoachTechnical,
                        TvFeed.ActionSubType.DirectCoachTechnical
                    },
                    {
                        ActionSubtypeDto.PlayerTechnical,
                        TvFeed.ActionSubType.PlayerTechnical
                    }
                };

        /// <summary>
        /// Shot variants fold into the base shot families: PullUpJumpShot, FloatingJumpShot,
        /// TurnaroundJumpShot and HookShot become JumpShot, FadeawayJumpShot becomes FadeAway, and
        /// ReverseLayup becomes Layup. Distance information such as three-point is therefore not
        /// carried in the subtype.
        /// </summary>
        internal static readonly Dictionary<ShotTypeDto, TvFeed.ActionSubType> ShotTypeDtoToActionSubTypeDictionary =
            new Dictionary<ShotTypeDto, TvFeed.ActionSubType>
            {
                {ShotTypeDto.None, TvFeed.ActionSubType.Unspecified},
                {ShotTypeDto.Dunk, TvFeed.ActionSubType.Dunk},
                {ShotTypeDto.Layup, TvFeed.ActionSubType.Layup},
                {ShotTypeDto.Fadeaway, TvFeed.ActionSubType.FadeAway},
                {ShotTypeDto.TipIn, TvFeed.ActionSubType.TipIn},
                {ShotTypeDto.JumpShot, TvFeed.ActionSubType.JumpShot},
                {ShotTypeDto.AlleyOop, TvFeed.ActionSubType.AlleyOop},
                {ShotTypeDto.PullUpJumpShot, TvFeed.ActionSubType.JumpShot},
                {ShotTypeDto.FadeawayJumpShot, TvFeed.ActionSubType.FadeAway},
                {ShotTypeDto.FloatingJumpShot, TvFeed.ActionSubType.JumpShot},
                {ShotTypeDto.TurnaroundJumpShot, TvFeed.ActionSubType.JumpShot},
                {ShotTypeDto.HookShot, TvFeed.ActionSubType.JumpShot},
                {ShotTypeDto.ReverseLayup, TvFeed.ActionSubType.Layup}
            };

        /// <summary>
        /// For example, Left gives ActionSide.Left. A value cast from an integer outside the enum
        /// misses the table and gives Unspecified.
        /// </summary>
        public static TvFeed.ActionSide ToActionSide(this Events.LocationDto location)
        {
            // TryGetValue is used instead of the indexer, so a missing key yields the fallback
            // rather than a KeyNotFoundException. The same pattern is repeated by every
            // table-based method below.
            return LocationToActionSideDictionary.TryGetValue(location, out TvFeed.ActionSide actionSide)
                ? actionSide
                : TvFeed.ActionSide.Unspecified;
        }

        /// <summary>
        /// This is the MatchStatus overload. The compiler picks it or the PeriodStatus overload
        /// from the static type of the receiver.
        /// </summary>
        public static TvFeed.ActionSubType ToActionAdministrativeSubType(
            this TvFeed.MatchStatus status)
        {
            // The result keeps the status name. For example, Cancelled gives Cancelled here,
            // whereas ToActionGameSubType turns Cancelled into End.
            return MatchStatusToActionAdminSubTypeDictionary.TryGetValue(status, out TvFeed.ActionSubType subType)
                ? subType
                : TvFeed.ActionSubType.Unspecified;
        }

        /// <summary>
        /// This is the PeriodStatus overload of the administrative translation. It shares its name
        /// with the MatchStatus overload above.
        /// </summary>
        public static TvFeed.ActionSubType ToActionAdministrativeSubType(
            this TvFeed.PeriodStatus status)
        {
            // Pending gives Pending here, but the game overload returns Unspecified for it because
            // its table has no Pending entry.
            return PeriodStatusToActionAdminSubTypeDictionary.TryGetValue(status, out TvFeed.ActionSubType subType)
                ? subType
                : TvFeed.ActionSubType.Unspecified;
        }

        /// <summary>
        /// This is the game translation for match status. For example, Finished gives End,
        /// InProgress gives Start, and Ready gives Unspecified.
        /// </summary>
        public static TvFeed.ActionSubType ToActionGameSubType(this TvFeed.MatchStatus status)
        {
            // Unlike the administrative lookup, many different statuses end as End here, so the
            // original status cannot be recovered from the result.
            return MatchStatusToActionGameSubTypeDictionary.TryGetValue(status, out TvFeed.ActionSubType subType)
                ? subType
                : TvFeed.ActionSubType.Unspecified;
        }

        /// <summary>
        /// Only Reliable counts as Reliable. Every other score status, including Unspecified-like
        /// values and any added to the enum later, is reported as Unreliable, not Unspecified, so
        /// this is the one translation here whose fallback is not Unspecified.
        /// </summary>
        public static TvFeed.ActionSubType ToActionGameSubtype(this ScoreStatusDto status)
        {
            // The method name ends in lowercase "subtype", so this is a separate method rather
            // than another overload of ToActionGameSubType. Callers must use exactly this
            // spelling.
            switch (status)
            {
                // Only the exact Reliable value takes this branch. Values outside the declared
                // enum reach the default branch.
                case ScoreStatusDto.Reliable:
                    return TvFeed.ActionSubType.Reliable;
                default:
                    return TvFeed.ActionSubType.Unreliable;
            }
        }

        /// <summary>
        /// This is the game translation for period status. Started gives Start, and both Ended and
        /// Confirmed give End.
        /// </summary>
        public static TvFeed.ActionSubType ToActionGameSubType(this TvFeed.PeriodStatus status)
        {
            // A miss returns Unspecified. For example, Pending is looked up, not found, and comes
            // back as Unspecified.
            return PeriodStatusToActionGameSubTypeDictionary.TryGetValue(
                status,
                out TvFeed.ActionSubType subType)
                ? subType
                : TvFeed.ActionSubType.Unspecified;
        }

        /// <summary>
        /// This overload of ToActionSubType is chosen when the receiver is a SubstitutionTypeDto.
        /// The ActionSubtypeDto and ShotTypeDto overloads below share the same name, and the
        /// receiver's static type decides which one runs.
        /// </summary>
        public static TvFeed.ActionSubType ToActionSubType(
            this SubstitutionTypeDto substitutionType)
        {
            // In gives In and Out gives Out. Every other value misses the two-entry table and
            // returns Unspecified.
            return SubstitutionTypeToActionSubTypeDictionary.TryGetValue(
                substitutionType,
                out TvFeed.ActionSubType subType)
                ? subType
                : TvFeed.ActionSubType.Unspecified;
        }

        /// <summary>
        /// Each court area maps to the ActionArea of the same name. For example, OutsideLeftWing
        /// gives OutsideLeftWing, and an unlisted value gives Unspecified.
        /// </summary>
        public static TvFeed.ActionArea ToActionArea(this CourtAreaDto courtArea)
        {
            // The fallback here is ActionArea.Unspecified rather than an ActionSubType, because
            // this is the only lookup that produces a court area.
            return CourtAreaToActionAreaDictionary.TryGetValue(
                courtArea,
                out TvFeed.ActionArea actionArea)
                ? actionArea
                : TvFeed.ActionArea.Unspecified;
        }

        /// <summary>
        /// For example, NonShooting is found in the table and gives Personal. None gives
        /// Unspecified through its explicit entry, and an unlisted value gives Unspecified through
        /// the fallback.
        /// </summary>
        public static TvFeed.ActionSubType ToActionSubType(this ActionSubtypeDto subtypeDto)
        {
            // Because several source values share a target, the result cannot be mapped back to a
            // single ActionSubtypeDto.
            return ActionSubtypeDtoToActionSubTypeDictionary.TryGetValue(
                subtypeDto,
                out TvFeed.ActionSubType subType)
                ? subType
                : TvFeed.ActionSubType.Unspecified;
        }

        /// <summary>
        /// Shot types resolve through their own table, separate from the ActionSubtypeDto table,
        /// even where the two tables share target values such as Dunk and Layup.
        /// </summary>
        public static TvFeed.ActionSubType ToActionSubType(this ShotTypeDto shotType)
        {
            // For example, ReverseLayup gives Layup, and None gives Unspecified through its
            // explicit entry. A value cast from an integer outside ShotTypeDto also gives
            // Unspecified, through the fallback.
            return ShotTypeDtoToActionSubTypeDictionary.TryGetValue(
                shotType,
                out TvFeed.ActionSubType subType)
                ? subType
                : TvFeed.ActionSubType.Unspecified;
        }
    }
}
