/*
 * Supplies fixed default values for several rules areas: game flow, team setup, turnovers, fouls,
 * free throws and shot types. The static methods share no fields and take no input, so they can be
 * called in any order and any number of times. Each one fills its configuration entirely with
 * literal values in an object initializer. The foul and shot lists are nested collections of
 * subtype groups, and several foul lists hold a general Value list beside separate Men and Women
 * lists that do not always match it.
 */
namespace QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Altavan;

using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.FreeThrows;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Turnovers;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Setups;

using static Models.Actions.FoulSubtype;
using static Models.Actions.ShotSubtype;
using static Models.Actions.TurnoverSubtype;
using static Models.Games.CourtType;
using static Models.Games.Location;
using static Models.Games.SignatureType;
using static Models.Setups.HeightFormat;

/// <summary>
/// ALTAVAN default settings. Each method builds and returns a new configuration object on every call,
/// so a caller that changes the result does not touch the defaults.
/// </summary>
internal static class Configurations
{
    /// <summary>
    /// Game defaults. The only court type offered is Altavan3PtLineExtended and court selection is
    /// turned off, so the default court is always the one in use. Every signature list is empty and
    /// its matching feature is disabled, so the two settings stay consistent.
    /// </summary>
    internal static GameConfiguration GameConfiguration()
    {
        // Every property is assigned explicitly, so any initializer inside GameConfiguration is
        // overridden for these members. The home team gets a shooting direction of Right and a
        // bench location of Left, while the default team side stays Undefined. The no-rebound
        // window is a plain literal of 5 seconds, and changing it here changes it for every game
        // built from these defaults.
        return new GameConfiguration
        {
            DefaultCourtType = Altavan3PtLineExtended,
            AvailableCourtTypes = [Altavan3PtLineExtended],
            AreTimeoutNotificationsEnabled = false,
            DisplayTimeoutsRegistered = true,
            IsCommentsEnabled = true,
            IsCourtSelectionEnabled = false,
            IsEmptyPeriodInsertionEnabled = true,
            IsReselectStartersButtonAllowed = true,
            ShouldMarkTimeoutsDeficiency = false,
            TimeBeforePeriodEndToEnableNoReboundInSeconds = 5,
            Use24SecTurnoverForOutput = false,
            IsPlayerPointsVisible = false,
            IsStartingFiveSelectionRestrictedToPreGame = true,
            CanDeclarePartialStartingFiveDuringGameSetup = false,
            ArePostGameSignaturesEnabled = false,
            AvailablePostGameSignatures = [],
            IsGameProtestEnabled = false,
            AvailableGameProtestSignatures = [],
            ArePreGameSignaturesEnabled = false,
            AvailablePreGameSignatures = [],
            DefaultHomeTeamShootingDirection = Right,
            DefaultHomeTeamBenchLocation = Left,
            DefaultTeamSide = Undefined,
            IsClockEnabled = true,
        };
    }
    /// <summary>
    /// Setup defaults measure heights in Feet and make the captain, the game number and player or
    /// coach licenses optional. MaxRosterSize is int.MaxValue, the largest int, so no roster count
    /// held in an int can exceed it.
    /// </summary>
    internal static SetupConfiguration SetupConfiguration()
    {
        return new SetupConfiguration
        {
            AreHomeAwayShirtNumbersUsed = false,
            HeightFormat = Feet,
            IsCaptainMandatory = false,
            IsConferenceGameEnabled = true,
            IsExhibitionTeamTypeEnabled = true,
            IsGameNumberMandatory = false,
            IsGenderSelectionEnabled = true,
            IsNeutralVenueEnabled = true,
            IsPlayersYearEnabled = true,
            IsTeamAdvantageEnabled = true,
            IsTeamRecordEnabled = true,
            IsWheelchairBasketballAvailable = false,
            MaxRosterSize = int.MaxValue,
            UseExternalIdForLeagueMatchId = false,
            IsPlayerLicenseRequired = false,
            IsCoachLicenseRequired = false,
            AssignUmpire1AndUmpire2BySequence = false,
            IsReportFooterEnabled = true,
            IsReportInternationalNamesEnabled = true,
            IsPregamePlayerAsCoachSelectionEnabled = false,
        };
    }
    /// <summary>
    /// Turnover subtypes split into a personal list of nine and a team list of four. Other appears
    /// in both, so it can be recorded for a player or for a team. Only Value is set on each list;
    /// unlike the foul lists, there are no Men or Women variants.
    /// </summary>
    internal static TurnoverConfiguration TurnoverConfiguration()
    {
        return new TurnoverConfiguration
        {
            PersonalTurnovers = new()
            {
                Value =
                [
                    BadPass,
                    LostBall,
                    Travel,
                    Dribbling,
                    Sec3,
                    OffensiveGoalTending,
                    LaneViolation,
                    OutOfBounds,
                    Other,
                ],
            },
            TeamTurnovers = new()
            {
                Value =
                [
                    ShotClock,
                    Sec10BackCourt,
                    Sec5,
                    Other,
                ],
            },
        };
    }
    /// <summary>
    /// Foul lists are groups of subtypes, each group written as its own inner list. In
    /// TechnicalFouls, CoachTechnicalFouls and BenchTechnicalFouls the Value list is the Men groups
    /// followed by the Women groups. For example, CoachTechnicalFouls has Men groups
    /// ClassACoachTechnical and ClassBCoachTechnical and Women groups DirectCoachTechnical and
    /// IndirectCoachTechnical, which gives four Value groups. PersonalFouls works differently: Men
    /// and Women are identical, and Value adds a fourth group of Intentional and Disqualifying. A
    /// change to one variant therefore needs the matching change in Value to keep this pattern.
    /// </summary>
    internal static FoulConfiguration FoulConfiguration()
    {
        // UseCompensationFouls is false and all three compensation lists are empty, so the flag
        // and the lists agree. FoulTypesNotCountedAsTeamFouls has only a Value list, one group of
        // thirteen subtypes, and no gender variants. RequiredFoulOnTypes is a flat list whose
        // Value is the union of both variants: five shared subtypes, plus Flagrant1 and Flagrant2
        // from Men and Unsportsmanlike and Disqualifying from Women, nine in all. PregameFouls and
        // PeriodPendingFouls hold the same content. In both, Value copies the Men list instead of
        // merging the two variants, so the Women entry IndirectCoachTechnical is absent from
        // Value.
        return new FoulConfiguration
        {
            IsTechnicalFoulButtonVisible = true,
            ShouldDisplayFoulsLimitWarning = false,
            ShouldDisplayDisqualifiedTeamMemberWarning = false,
            ShouldMarkLastFoulBeforeBonus = false,
            ShouldDisplayTeamBonusNotification = false,
            ShowFoulDescriptions = true,
            IsLegacyFoulTypesAvailable = false,
            UseCompensationFouls = false,
            PersonalFouls = new()
            {
                Value =
                [
                    [Personal, Shooting, Models.Actions.FoulSubtype.Offensive],
                    [Double, LooseBall],
                    [Flagrant1, Flagrant2],
                    [Intentional, Disqualifying],
                ],
                Men =
                [
                    [Personal, Shooting, Models.Actions.FoulSubtype.Offensive],
                    [Double, LooseBall],
                    [Flagrant1, Flagrant2],
                ],
                Women =
                [
                    [Personal, Shooting, Models.Actions.FoulSubtype.Offensive],
                    [Double, LooseBall],
                    [Flagrant1, Flagrant2],
                ],
            },
            FoulTypesNotCountedAsTeamFouls = new()
            {
                Value =
                [
                    [
                        BenchTechnical,
                        CoachTechnical,
                        CoachDisqualifying,
                        ClassABenchTechnical,
                        ClassACoachTechnical,
                        DoubleCoachTechnical,
                        DoubleBenchTechnical,
                        DirectCoachTechnical,
                        DelayCourtNotReadyBenchTechnical,
                        DelayBoundaryPlaneBenchTechnical,
                        DelayHuddlesBenchTechnical,
                        DelayInterferingWithBallBenchTechnical,
                        FakingBeingFouledBenchTechnical
                    ],
                ],
            },
            TechnicalFouls = new()
            {
                Value =
                [
                    [ClassATechnical, ClassBTechnical],
                    [Flagrant2Technical],
                    [ContactDeadBallTechnical],
                    [PlayerTechnical],
                ],
                Men =
                [
                    [ClassATechnical, ClassBTechnical],
                    [Flagrant2Technical],
                    [ContactDeadBallTechnical],
                ],
                Women =
                [
                    [PlayerTechnical],
                ],
            },
            CoachTechnicalFouls = new()
            {
                Value =
                [
                    [ClassACoachTechnical],
                    [ClassBCoachTechnical],
                    [DirectCoachTechnical],
                    [IndirectCoachTechnical],
                ],
                Men =
                [
                    [ClassACoachTechnical],
                    [ClassBCoachTechnical],
                ],
                Women =
                [
                    [DirectCoachTechnical],
                    [IndirectCoachTechnical],
                ],
            },
            BenchTechnicalFouls = new()
            {
                Value =
                [
                    [ClassABenchTechnical],
                    [ClassBBenchTechnical],
                    [
                        BenchTechnical,
                        DelayHuddlesBenchTechnical,
                        DelayCourtNotReadyBenchTechnical,
                    ],
                    [
                        DelayBoundaryPlaneBenchTechnical,
                        DelayInterferingWithBallBenchTechnical,
                        FakingBeingFouledBenchTechnical
                    ],
                    [
                        ExcessiveTimeoutTechnical,
                        TooManyPlayersParticipatingTechnical,
                    ],
                ],
                Men =
                [
                    [ClassABenchTechnical],
                    [ClassBBenchTechnical],
                ],
                Women =
                [
                    [
                        BenchTechnical,
                        DelayHuddlesBenchTechnical,
                        DelayCourtNotReadyBenchTechnical,
                    ],
                    [
                        DelayBoundaryPlaneBenchTechnical,
                        DelayInterferingWithBallBenchTechnical,
                        FakingBeingFouledBenchTechnical
                    ],
                    [
                        ExcessiveTimeoutTechnical,
                        TooManyPlayersParticipatingTechnical,
                    ],
                ],
            },
            TeamTechnicalFouls = new()
            {
                Value =
                [
                    [AdministrativeTechnical],
                ],
                Men =
                [
                    [AdministrativeTechnical],
                ],
                Women =
                [
                    [AdministrativeTechnical],
                ],
            },

            RequiredFoulOnTypes = new()
            {
                Value =
                [
                    Personal,
                    Shooting,
                    Models.Actions.FoulSubtype.Offensive,
                    Double,
                    LooseBall,
                    Flagrant1,
                    Flagrant2,
                    Unsportsmanlike,
                    Disqualifying,
                ],
                Men =
                [
                    Personal,
                    Shooting,
                    Models.Actions.FoulSubtype.Offensive,
                    Double,
                    LooseBall,
                    Flagrant1,
                    Flagrant2,
                ],
                Women =
                [
                    Personal,
                    Shooting,
                    Models.Actions.FoulSubtype.Offensive,
                    Double,
                    LooseBall,
                    Unsportsmanlike,
                    Disqualifying,
                ],
            },
            CompensationFouls = new()
            {
                Value = [],
            },
            CompensationCoachFouls = new()
            {
                Value = [],
            },
            CompensationBenchFouls = new()
            {
                Value = [],
            },

            PregameFouls = new()
            {
                Value =
                [
                    [ClassBCoachTechnical],
                ],
                Men =
                [
                    [ClassBCoachTechnical],
                ],
                Women =
                [
                    [IndirectCoachTechnical],
                ],
            },

            PeriodPendingFouls = new()
            {
                Value =
                [
                    [ClassBCoachTechnical],
                ],
                Men =
                [
                    [ClassBCoachTechnical],
                ],
                Women =
                [
                    [IndirectCoachTechnical],
                ],
            },
        };
    }

    /// <summary>
    /// Free-throw defaults are two plain flags, both false: no assist on a free throw and no clock
    /// resume after one.
    /// </summary>
    internal static FreeThrowConfiguration FreeThrowConfiguration()
    {
        return new FreeThrowConfiguration
        {
            IsAssistEnabledForFreeThrow = false,
            ShouldResumeClockAfterFreeThrow = false,
        };
    }
    /// <summary>
    /// The method is named FieldGoalConfiguration but builds a ShotConfiguration. Each zone lists
    /// shot subtypes in groups, and every zone starts with the same four jump-shot variants. The
    /// choice narrows outward, from three groups inside the paint to two outside it and one beyond
    /// the three-point line. As a result, Dunk and AlleyOop appear only in the paint lists.
    /// </summary>
    internal static ShotConfiguration FieldGoalConfiguration()
    {
        // InsideThePaintForEdit matches InsideThePaint except that its last group adds TipInLayup
        // and TipInDunk. These are the same two subtypes as the flat QuickShot list, so tip-ins
        // are offered in the edit and quick-shot lists but not in the regular paint list.
        return new ShotConfiguration
        {
            InsideThePaint = new()
            {
                Value =
                [
                    [JumpShot, PullUpJumpShot, StepBackJumpShot, TurnaroundJumpShot],
                    [Layup, DrivingLayup, HookShot, FloatingJumpShot],
                    [Dunk, AlleyOop],
                ],
            },
            InsideThePaintForEdit = new()
            {
                Value =
                [
                    [JumpShot, PullUpJumpShot, StepBackJumpShot, TurnaroundJumpShot],
                    [Layup, DrivingLayup, HookShot, FloatingJumpShot],
                    [Dunk, AlleyOop, TipInLayup, TipInDunk],
                ],
            },
            OutsideThePaint = new()
            {
                Value =
                [
                    [JumpShot, PullUpJumpShot, StepBackJumpShot, TurnaroundJumpShot],
                    [HookShot, FloatingJumpShot],
                ],
            },
            ThreePoints = new()
            {
                Value =
                [
                    [JumpShot, PullUpJumpShot, StepBackJumpShot, TurnaroundJumpShot],
                ],
            },
            QuickShot = new()
            {
                Value = [TipInDunk, TipInLayup],
            },
        };
    }
}
