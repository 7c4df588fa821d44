/*
 * Builds the default FIBA ruleset settings as fresh configuration objects, one factory method per
 * area: setup, game, turnovers, free throws, fouls and field goals. Each method pairs fixed FIBA
 * values with any caller-supplied flags passed straight through to the matching property. Most
 * action rules are `Rule<T>` objects holding a standard list in `Value` and a separate list in
 * `Wheelchair`, so standard and wheelchair games can offer different subtypes. The methods share
 * no state and need no call order; every call creates new objects and new arrays, so changing one
 * result never affects another.
 */
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.FreeThrows;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Turnovers;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Setups;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

/// <summary>
/// Holds no fields; every member is an expression-bodied factory, so adding a setting means editing
/// the object initializer in the matching method.
/// </summary>
internal static class Configurations
{
    /// <summary>
    /// Fixes the FIBA-wide setup values, including a 16-player roster cap, heights in centimeters,
    /// a mandatory captain and game number, and wheelchair basketball enabled. The seven bool
    /// parameters are copied unchanged into properties of the same meaning. All parameters are
    /// positional bools, so call sites that swap two of them still compile and silently flip the
    /// wrong settings. `IsTeamAdvantageEnabled` is the one caller-driven flag set among the fixed
    /// values; placing it there does not change behaviour, because initializer order has no effect
    /// on the result.
    /// </summary>
    internal static SetupConfiguration SetupConfiguration(
        bool isPlayerLicenseRequired,
        bool isCoachLicenseRequired,
        bool isTeamAdvantageEnabled,
        bool assignUmpire1AndUmpire2BySequence,
        bool isReportFooterEnabled,
        bool isReportInternationalNamesEnabled,
        bool isPregamePlayerAsCoachSelectionEnabled) => new()
        {
            AreHomeAwayShirtNumbersUsed = false,
            HeightFormat = HeightFormat.Centimeters,
            IsCaptainMandatory = true,
            IsConferenceGameEnabled = false,
            IsExhibitionTeamTypeEnabled = false,
            IsGameNumberMandatory = true,
            IsGenderSelectionEnabled = false,
            IsNeutralVenueEnabled = false,
            IsPlayersYearEnabled = false,
            IsTeamAdvantageEnabled = isTeamAdvantageEnabled,
            IsTeamRecordEnabled = false,
            IsWheelchairBasketballAvailable = true,
            MaxRosterSize = 16,
            UseExternalIdForLeagueMatchId = true,
            IsPlayerLicenseRequired = isPlayerLicenseRequired,
            IsCoachLicenseRequired = isCoachLicenseRequired,
            AssignUmpire1AndUmpire2BySequence = assignUmpire1AndUmpire2BySequence,
            IsReportFooterEnabled = isReportFooterEnabled,
            IsReportInternationalNamesEnabled = isReportInternationalNamesEnabled,
            IsPregamePlayerAsCoachSelectionEnabled = isPregamePlayerAsCoachSelectionEnabled
        };

    /// <summary>
    /// Returns a game configuration locked to the FIBA court. `AvailableCourtTypes` holds only
    /// `CourtType.FibaDefault` and court selection is disabled, so the default is the only court
    /// that can be used. Three signature lists are always filled in: seven post-game officials'
    /// signatures, two team protest signatures and two pre-game coach signatures. Whether each list
    /// is used depends on the matching enabled flag passed by the caller. The no-rebound option is
    /// given a 5-second window before the end of a period, and the three `Location` arguments set
    /// the default shooting direction, bench location and team side. Clock use is also left to the
    /// caller.
    /// </summary>
    internal static GameConfiguration GameConfiguration(
        bool isPlayerPointsVisible,
        bool arePostGameSignaturesEnabled,
        bool isGameProtestEnabled,
        bool arePreGameSignaturesEnabled,
        bool isStartingFiveSelectionRestrictedToPreGame,
        bool canDeclarePartialStartingFiveDuringGameSetup,
        Location defaultHomeTeamShootingDirection,
        Location defaultHomeTeamBenchLocation,
        Location defaultTeamSide,
        bool isClockEnabled) => new()
        {
            DefaultCourtType = CourtType.FibaDefault,
            AvailableCourtTypes = [CourtType.FibaDefault],
            AreTimeoutNotificationsEnabled = true,
            DisplayTimeoutsRegistered = false,
            IsCommentsEnabled = false,
            IsCourtSelectionEnabled = false,
            IsEmptyPeriodInsertionEnabled = false,
            IsReselectStartersButtonAllowed = false,
            ShouldMarkTimeoutsDeficiency = true,
            TimeBeforePeriodEndToEnableNoReboundInSeconds = 5,
            Use24SecTurnoverForOutput = true,
            IsPlayerPointsVisible = isPlayerPointsVisible,
            IsStartingFiveSelectionRestrictedToPreGame = isStartingFiveSelectionRestrictedToPreGame,
            CanDeclarePartialStartingFiveDuringGameSetup = canDeclarePartialStartingFiveDuringGameSetup,
            ArePostGameSignaturesEnabled = arePostGameSignaturesEnabled,
            AvailablePostGameSignatures =
            [
                SignatureType.Scorer,
                SignatureType.AssistantScorer,
                SignatureType.Timer,
                SignatureType.ShotClockOperator,
                SignatureType.Umpire1,
                SignatureType.Umpire2,
                SignatureType.CrewChief
            ],
            IsGameProtestEnabled = isGameProtestEnabled,
            AvailableGameProtestSignatures =
            [
                SignatureType.Team1Protest,
                SignatureType.Team2Protest
            ],
            ArePreGameSignaturesEnabled = arePreGameSignaturesEnabled,
            AvailablePreGameSignatures =
            [
                SignatureType.Team1Coach,
                SignatureType.Team2Coach
            ],
            DefaultHomeTeamShootingDirection = defaultHomeTeamShootingDirection,
            DefaultHomeTeamBenchLocation = defaultHomeTeamBenchLocation,
            DefaultTeamSide = defaultTeamSide,
            IsClockEnabled = isClockEnabled
        };

    /// <summary>
    /// Returns the turnover subtypes offered for individual players and for the team as a whole.
    /// The personal wheelchair list is the standard list without `DoubleDribble` and
    /// `OffensiveGoalTending`, giving eight entries instead of ten. The two team lists are
    /// identical, with four entries each. To keep wheelchair games showing a new subtype, add it to
    /// both `Value` and `Wheelchair`, because the two arrays are separate.
    /// </summary>
    internal static TurnoverConfiguration TurnoverConfiguration() => new()
    {
        PersonalTurnovers = new Rule<TurnoverSubtype[]>
        {
            Value =
            [
                TurnoverSubtype.BadPass,
                TurnoverSubtype.BallHandling,
                TurnoverSubtype.Travel,
                TurnoverSubtype.DoubleDribble,
                TurnoverSubtype.OutOfBounds,
                TurnoverSubtype.BackCourt,
                TurnoverSubtype.Sec3,
                TurnoverSubtype.Sec5,
                TurnoverSubtype.Other,
                TurnoverSubtype.OffensiveGoalTending
            ],
            Wheelchair =
            [
                TurnoverSubtype.BadPass,
                TurnoverSubtype.BallHandling,
                TurnoverSubtype.Travel,
                TurnoverSubtype.OutOfBounds,
                TurnoverSubtype.BackCourt,
                TurnoverSubtype.Sec3,
                TurnoverSubtype.Sec5,
                TurnoverSubtype.Other
            ]
        },
        TeamTurnovers = new Rule<TurnoverSubtype[]>
        {
            Value =
            [
                TurnoverSubtype.Sec5,
                TurnoverSubtype.Sec8,
                TurnoverSubtype.ShotClock,
                TurnoverSubtype.Other
            ],
            Wheelchair =
            [
                TurnoverSubtype.Sec5,
                TurnoverSubtype.Sec8,
                TurnoverSubtype.ShotClock,
                TurnoverSubtype.Other
            ]
        }
    };

    /// <summary>
    /// Takes no parameters and always returns the same two enabled flags, allowing an assist to be
    /// recorded on a free throw and letting the clock resume after one.
    /// </summary>
    internal static FreeThrowConfiguration FreeThrowConfiguration() => new()
    {
        IsAssistEnabledForFreeThrow = true,
        ShouldResumeClockAfterFreeThrow = true
    };

    internal static FoulConfiguration FoulConfiguration(
        bool shouldDisplayDisqualifiedTeamMemberWarning,
        bool shouldDisplayTeamBonusNotification,
        bool isLegacyFoulTypesAvailable) => new()
        {
            IsTechnicalFoulButtonVisible = false,
            ShouldDisplayFoulsLimitWarning = true,
            ShouldDisplayDisqualifiedTeamMemberWarning = shouldDisplayDisqualifiedTeamMemberWarning,
            ShouldMarkLastFoulBeforeBonus = true,
            ShouldDisplayTeamBonusNotification = shouldDisplayTeamBonusNotification,
            ShowFoulDescriptions = false,
            IsLegacyFoulTypesAvailable = isLegacyFoulTypesAvailable,
            UseCompensationFouls = true,
            PersonalFouls = new Rule<FoulSubtype[][]>
            {
                Value =
                [
                    [
                        FoulSubtype.Personal,
                        FoulSubtype.Shooting,
                        FoulSubtype.Offensive,
                        FoulSubtype.Double
                    ],
                    [
                        FoulSubtype.TechnicalCategory1,
                        FoulSubtype.TechnicalCategory2,
                        FoulSubtype.ThrowIn,
                        FoulSubtype.Disruptive,
                        FoulSubtype.DisruptiveShooting
                    ],
                    [
                        FoulSubtype.Flagrant,
                        FoulSubtype.FlagrantShooting,
                        FoulSubtype.Disqualifying,
                        FoulSubtype.DisqualifyingShooting
                    ]
                ],
                Wheelchair =
                [
                    [
                        FoulSubtype.Personal,
                        FoulSubtype.Shooting,
                        FoulSubtype.Offensive,
                        FoulSubtype.Double
                    ],
                    [
                        FoulSubtype.TechnicalCategory1,
                        FoulSubtype.TechnicalCategory2,
                        FoulSubtype.TechnicalLifting,
                        FoulSubtype.Disruptive,
                        FoulSubtype.DisruptiveShooting
                    ],
                    [
                        FoulSubtype.Flagrant,
                        FoulSubtype.FlagrantShooting,
                        FoulSubtype.Disqualifying,
                        FoulSubtype.DisqualifyingShooting
                    ]
                ]
            },
            FoulTypesNotCountedAsTeamFouls = new Rule<FoulSubtype[][]>
            {
                Value =
                [
                    [
                        FoulSubtype.BenchTechnical,
                        FoulSubtype.CoachTechnical,
                        FoulSubtype.BenchTechnicalCategory1,
                        FoulSubtype.CoachTechnicalCategory1,
                        FoulSubtype.CoachDisqualifying,
                        FoulSubtype.ClassABenchTechnical,
                        FoulSubtype.ClassACoachTechnical,
                        FoulSubtype.DoubleCoachTechnical,
                        FoulSubtype.DoubleBenchTechnical,
                        FoulSubtype.DirectCoachTechnical,
                        FoulSubtype.DelayCourtNotReadyBenchTechnical,
                        FoulSubtype.DelayBoundaryPlaneBenchTechnical,
                        FoulSubtype.DelayHuddlesBenchTechnical,
                        FoulSubtype.DelayInterferingWithBallBenchTechnical,
                        FoulSubtype.FakingBeingFouledBenchTechnical
                    ]
                ]
            },
            TechnicalFouls = new Rule<FoulSubtype[][]>
            {
                Value = [],
                Wheelchair = []
            },
            CoachTechnicalFouls = new Rule<FoulSubtype[][]>
            {
                Value =
                [
                    [FoulSubtype.CoachDisqualifying],
                    [FoulSubtype.CoachTechnicalCategory1]
                ],
                Wheelchair =
                [
                    [FoulSubtype.CoachDisqualifying],
                    [FoulSubtype.CoachTechnicalCategory1]
                ]
            },
            BenchTechnicalFouls = new Rule<FoulSubtype[][]>
            {
                Value =
                [
                    [FoulSubtype.BenchTechnicalCategory1]
                ],
                Wheelchair =
                [
                    [FoulSubtype.BenchTechnicalCategory1]
                ]
            },
            TeamTechnicalFouls = new Rule<FoulSubtype[][]>
            {
                Value = [],
                Wheelchair = []
            },
            RequiredFoulOnTypes = new Rule<FoulSubtype[]>
            {
                Value =
                [
                    FoulSubtype.Personal,
                    FoulSubtype.Shooting,
                    FoulSubtype.Offensive,
                    FoulSubtype.Unsportsmanlike,
                    FoulSubtype.UnsportsmanlikeShooting,
                    FoulSubtype.Disqualifying,
                    FoulSubtype.Double,
                    FoulSubtype.DisqualifyingShooting,
                    FoulSubtype.ThrowIn,
                    FoulSubtype.Disruptive,
                    FoulSubtype.DisruptiveShooting,
                    FoulSubtype.Flagrant,
                    FoulSubtype.FlagrantShooting,
                ],
                Wheelchair =
                [
                    FoulSubtype.Personal,
                    FoulSubtype.Shooting,
                    FoulSubtype.Offensive,
                    FoulSubtype.Unsportsmanlike,
                    FoulSubtype.UnsportsmanlikeShooting,
                    FoulSubtype.Disqualifying,
                    FoulSubtype.Double,
                    FoulSubtype.DisqualifyingShooting,
                    FoulSubtype.ThrowIn,
                    FoulSubtype.Disruptive,
                    FoulSubtype.DisruptiveShooting,
                    FoulSubtype.Flagrant,
                    FoulSubtype.FlagrantShooting
                ]
            },
            CompensationFouls = new Rule<FoulSubtype[][]>
            {
                Value =
                [
                    [
                        FoulSubtype.TechnicalCategory1,
                        FoulSubtype.TechnicalCategory2
                    ],
                    [
                        FoulSubtype.Flagrant,
                        FoulSubtype.Disruptive
                    ],
                    [
                        FoulSubtype.Disqualifying
                    ]
                ],
                Wheelchair =
                [
                    [
                        FoulSubtype.TechnicalCategory1,
                        FoulSubtype.TechnicalCategory2,
                        FoulSubtype.TechnicalLifting
                    ],
                    [
                        FoulSubtype.Flagrant,
                        FoulSubtype.Disruptive
                    ],
                    [
                        FoulSubtype.Disqualifying
                    ]
                ]
            },
            CompensationCoachFouls = new Rule<FoulSubtype[]>
            {
                Value = [FoulSubtype.CoachTechnicalCategory1],
                Wheelchair = [FoulSubtype.CoachTechnicalCategory1]
            },
            CompensationBenchFouls = new Rule<FoulSubtype[]>
            {
                Value = [FoulSubtype.BenchTechnicalCategory1],
                Wheelchair = [FoulSubtype.BenchTechnicalCategory1]
            },
            PregameFouls = new Rule<FoulSubtype[][]>
            {
                Value =
                [
                    [
                        FoulSubtype.TechnicalCategory1,
                        FoulSubtype.TechnicalCategory2
                    ],
                    [
                        FoulSubtype.Flagrant,
                        FoulSubtype.Disruptive
                    ],
                    [
                        FoulSubtype.Disqualifying
                    ]
                ]
            },
            PeriodPendingFouls = new Rule<FoulSubtype[][]>
            {
                Value =
                [
                    [
                        FoulSubtype.TechnicalCategory1,
                        FoulSubtype.TechnicalCategory2
                    ],
                    [
                        FoulSubtype.Flagrant,
                        FoulSubtype.Disruptive
                    ],
                    [
                        FoulSubtype.Disqualifying
                    ]
                ]
            }
        };

    /// <summary>
    /// Returns the shot subtypes offered for each court zone, as jagged arrays of groups in display
    /// order. For standard games, the inside-the-paint list has four groups: jump shots, further
    /// jump-shot variants, layups including `EuroStep`, and dunk-type shots plus `HookShot`. The
    /// `ForEdit` variant keeps four groups of four but moves `EuroStep` and `HookShot` up into the
    /// jump-shot groups. That frees room to add `TipInLayup` and `TipInDunk`, so tip-ins can be
    /// chosen when editing but not in the regular inside-the-paint list. Outside the paint matches
    /// the three-point list with an extra `HookShot` group, three groups against two. Every
    /// wheelchair list is smaller. It drops fade-away, turnaround and step-back jump shots, keeps
    /// only `Layup` and `DrivingLayup` near the basket, and has identical regular and edit lists
    /// inside the paint. `QuickShot` is a flat list offering the two tip-in subtypes in standard
    /// games and only `Layup` in wheelchair games.
    /// </summary>
    internal static ShotConfiguration FieldGoalConfiguration() => new()
    {
        InsideThePaint = new Rule<ShotSubtype[][]>
        {
            Value =
            [
                [
                    ShotSubtype.JumpShot,
                    ShotSubtype.FloatingJumpShot,
                    ShotSubtype.FadeAwayJumpShot
                ],
                [
                    ShotSubtype.TurnaroundJumpShot,
                    ShotSubtype.StepBackJumpShot,
                    ShotSubtype.PullUpJumpShot
                ],
                [
                    ShotSubtype.Layup,
                    ShotSubtype.DrivingLayup,
                    ShotSubtype.ReverseLayup,
                    ShotSubtype.EuroStep
                ],
                [
                    ShotSubtype.AlleyOop,
                    ShotSubtype.AlleyOopDunk,
                    ShotSubtype.Dunk,
                    ShotSubtype.HookShot
                ]
            ],
            Wheelchair =
            [
                [
                    ShotSubtype.JumpShot,
                    ShotSubtype.FloatingJumpShot,
                    ShotSubtype.PullUpJumpShot
                ],
                [
                    ShotSubtype.Layup,
                    ShotSubtype.DrivingLayup
                ]
            ]
        },
        InsideThePaintForEdit = new Rule<ShotSubtype[][]>
        {
            Value =
            [
                [
                    ShotSubtype.JumpShot,
                    ShotSubtype.FloatingJumpShot,
                    ShotSubtype.FadeAwayJumpShot,
                    ShotSubtype.EuroStep
                ],
                [
                    ShotSubtype.TurnaroundJumpShot,
                    ShotSubtype.StepBackJumpShot,
                    ShotSubtype.PullUpJumpShot,
                    ShotSubtype.HookShot
                ],
                [
                    ShotSubtype.Layup,
                    ShotSubtype.DrivingLayup,
                    ShotSubtype.ReverseLayup,
                    ShotSubtype.TipInLayup
                ],
                [
                    ShotSubtype.AlleyOop,
                    ShotSubtype.AlleyOopDunk,
                    ShotSubtype.Dunk,
                    ShotSubtype.TipInDunk
                ]
            ],
            Wheelchair =
            [
                [
                    ShotSubtype.JumpShot,
                    ShotSubtype.FloatingJumpShot,
                    ShotSubtype.PullUpJumpShot
                ],
                [
                    ShotSubtype.Layup,
                    ShotSubtype.DrivingLayup
                ]
            ]
        },
        OutsideThePaint = new Rule<ShotSubtype[][]>
        {
            Value =
            [
                [
                    ShotSubtype.JumpShot,
                    ShotSubtype.FloatingJumpShot,
                    ShotSubtype.FadeAwayJumpShot
                ],
                [
                    ShotSubtype.TurnaroundJumpShot,
                    ShotSubtype.StepBackJumpShot,
                    ShotSubtype.PullUpJumpShot
                ],
                [
                    ShotSubtype.HookShot
                ]
            ],
            Wheelchair =
            [
                [
                    ShotSubtype.JumpShot,
                    ShotSubtype.FloatingJumpShot,
                    ShotSubtype.PullUpJumpShot
                ]
            ]
        },
        ThreePoints = new Rule<ShotSubtype[][]>
        {
            Value =
            [
                [
                    ShotSubtype.JumpShot,
                    ShotSubtype.FloatingJumpShot,
                    ShotSubtype.FadeAwayJumpShot
                ],
                [
                    ShotSubtype.TurnaroundJumpShot,
                    ShotSubtype.StepBackJumpShot,
                    ShotSubtype.PullUpJumpShot
                ]
            ],
            Wheelchair =
            [
                [
                    ShotSubtype.JumpShot,
                    ShotSubtype.FloatingJumpShot,
                    ShotSubtype.PullUpJumpShot
                ]
            ]
        },
        QuickShot = new Rule<ShotSubtype[]>
        {
            Value =
            [
                ShotSubtype.TipInDunk,
                ShotSubtype.TipInLayup
            ],
            Wheelchair =
            [
                ShotSubtype.Layup
            ]
        }
    };
}
