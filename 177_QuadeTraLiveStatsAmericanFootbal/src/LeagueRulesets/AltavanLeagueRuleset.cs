/*
 * Supplies one league's fixed rule values to whatever consumes ILeagueRuleset: the period count,
 * timeout limits, overtime and coin-toss setup, field geometry, scoring and spotting distances, a
 * per-reason penalty table, game-setup switches and betting confirmations. Every property is an
 * expression-bodied getter, so each read builds a fresh rules object with fresh arrays; nothing is
 * cached or shared between reads, and changing a returned object never alters what the next read
 * returns. The class has no fields and no state, so its getters can be read in any order and any
 * number of times.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets
{
    /// <summary>
    /// ExcludeFromCodeCoverage keeps coverage tools from counting this constant-only class. Under
    /// DataContractSerializer only members marked DataMember are written, and none are marked here,
    /// so a serialized instance carries the type under the given contract namespace but none of
    /// these rule values. The values always come from the getters themselves, which have no setters
    /// for a deserializer to fill.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class AltavanLeagueRuleset : ILeagueRuleset
    {
        /// <summary>
        /// A plain constant of four regulation periods. Overtime periods are configured separately
        /// below, and the overtime timeout limit is per period while the regulation limit in
        /// Timeout is per half.
        /// </summary>
        public int NumberOfRegulationPeriods => 4;

        /// <summary>
        /// Allows three timeouts per half and offers only the Team and Other timeout types. Because
        /// this is a getter with a body of new, each read gets its own AvailableTypes array, so
        /// sorting or replacing entries in one caller's copy cannot leak into another's. Overtime
        /// has its own, lower limit of one per period in Overtime.DefaultRules, so code that counts
        /// remaining timeouts must pick the limit that matches the current period.
        /// </summary>
        public TimeoutRules Timeout => new TimeoutRules
        {
            LimitPerHalf = 3,
            AvailableTypes = new[] { TimeoutType.Team, TimeoutType.Other }
        };

        /// <summary>
        /// Overtime setup: a snap spot of 25 yards, an overtime kickoff at 35 yards, a shootout
        /// that begins at overtime period 3 with tries from 3 yards. Only DefaultRules is filled
        /// in; the preseason, regular-season and postseason slots are all null, so every game type
        /// is left with no rules of its own here. Inside DefaultRules, MaxPeriods and
        /// PeriodLengthMinutes are null rather than numbers, while overtime is enabled, each
        /// overtime period allows one timeout, and extra-point attempts stay on. The 3-yard
        /// shootout try matches GameAction.ExtraPointTryYards and TwoPointConversionTryYards.
        /// </summary>
        public OvertimeRules Overtime => new OvertimeRules
        {
            SnapYards = 25,
            KickoffYards = 35,
            ShootoutPeriod = 3,
            ShootoutTryYards = 3,
            DefaultRules = new GameTypeOvertimeRules
            {
                IsEnabled = true,
                MaxPeriods = null,
                PeriodLengthMinutes = null,
                TimeoutLimitPerPeriod = 1,
                IsExtraPointAttemptEnabled = true
            },
            PreseasonRules = null,
            RegularSeasonRules = null,
            PostseasonRules = null
        };

        /// <summary>
        /// Neither OccursEveryNthOvertimePeriod nor WinnerTeamSelectEveryNthOvertimeToss has a
        /// value, so no repeating overtime toss interval is set. Overtime play begins with a snap,
        /// which lines up with Overtime.SnapYards being set. The winner's choices differ by phase:
        /// in regulation they are Kickoff, Receive or EndZone, while in overtime they are Offense,
        /// Defense or EndZone. EndZone is offered in both lists, even though
        /// Field.IsEndZoneYardSelectionAllowed is false; that flag is a separate field setting and
        /// is not tied to these options here.
        /// </summary>
        public CoinTossRules CoinToss => new CoinTossRules
        {
            OccursEveryNthOvertimePeriod = null,
            WinnerTeamSelectEveryNthOvertimeToss = null,
            OvertimePlayAfterCoinToss = PlayType.Snap,
            RegularPeriodOptions = new[]
            {
                CoinTossOption.Kickoff,
                CoinTossOption.Receive,
                CoinTossOption.EndZone,
            },
            OvertimeOptions = new[]
            {
                CoinTossOption.Offense,
                CoinTossOption.Defense,
                CoinTossOption.EndZone,
            }
        };

        /// <summary>
        /// Field geometry in yards. CenterLineYards is 50, exactly half of FieldLengthYards at 100,
        /// so midfield is the 50 line; if the field length is changed, the center line has to move
        /// with it (for example 80 and 40). Each end zone is set at 10 yards, and the end zone yard
        /// selection is switched off.
        /// </summary>
        public FieldRules Field => new FieldRules
        {
            IsEndZoneYardSelectionAllowed = false,
            CenterLineYards = 50,
            EndZoneLengthYards = 10,
            FieldLengthYards = 100,
        };

        /// <summary>
        /// Scoring and spotting numbers for ordinary play. A touchdown is worth 6, so a touchdown
        /// plus a kicked try gives 6 + 1 = 7, plus a try that scores a touchdown gives 6 + 2 = 8,
        /// and a try ending in a safety adds 1, while a safety in normal play is worth 2 and a
        /// field goal 3. Extra-point and two-point tries both start 3 yards out.
        /// HolderPositionYards is the only negative distance in this ruleset, so its sign must be
        /// kept. After a missed field goal the next scrimmage line is at least 20, not measured
        /// from the holder position. Snap rules use MiscFumble and hide fumbled-snap player and
        /// snapper selection.
        /// </summary>
        public GameActionRules GameAction => new GameActionRules
        {
            FirstDownDistance = 10,
            ExtraPointTryYards = 3,
            TwoPointConversionTryYards = 3,
            PatKickPoints = 1,
            PatTouchdownPoints = 2,
            PatSafetyPoints = 1,
            HolderPositionYards = -7,
            FieldGoal = new FieldGoalRules
            {
                Points = 3
            },
            MissedFieldGoal = new MissedFieldGoalRules
            {
                MinimumNextLineOfScrimmageYards = 20,
                IsNextLineOfScrimmageCalculatedFromHolderPosition = false
            },
            Touchdown = new TouchdownRules
            {
                Points = 6
            },
            Touchback = new TouchbackRules
            {
                Yards = 20,
                KickOffYards = 25
            },
            KickOff = new KickOffRules
            {
                Yards = 35,
                SafetyYards = 20
            },
            FairCatch = new FairCatchRules
            {
                Yards = 25,
                IsTreatedAsTouchback = true
            },
            Safety = new SafetyRules
            {
                Points = 2
            },
            Snap = new SnapRules
            {
                FumbleType = SnapFumbleType.MiscFumble,
                IsFumbledSnapPlayerAvailable = false,
                IsSnapperSelectionAvailable = false,
            },
            Penalty = new PenaltyRules
            {
                EnforcementSpotsConfigured = false,
                VerifyPenaltiesCanFollowPreviousAction = true,
                PenaltyDescriptions = new[]
                {
                    new PenaltyDescription
                    {
                        // The penalty table has one entry per PenaltyReason, with no reason listed
                        // twice. Each entry sets exactly the team configs its PenaltyScope names:
                        // OffenseAndDefense entries set both, OffenseOnly entries set only
                        // OffenseConfig, and DefenseOnly entries set only DefenseConfig. Distances
                        // are 0, 5, 10 or 15 yards, and every 0-yard entry carries LossOfADown.
                        // LossOfADown appears only on offense configs, AutoFirstDown only on
                        // defense configs, ConditionalFirstDown only on defensive Holding. Spot
                        // fouls are Optional for offensive Holding and defensive Pass
                        // Interference, and Required for Intentional Grounding. Eleven entries set
                        // FrequentlyUsed to true. Named arguments make the order of yards and
                        // penaltyDownConfig irrelevant.
                        Reason = PenaltyReason.Offside,
                        Title = "Offside",
                        Abbreviation = "Offside",
                        FrequentlyUsed  = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.DelayOfGame,
                        Title = "Delay Of Game",
                        Abbreviation = "DOG",
                        FrequentlyUsed  = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalForwardPass,
                        Title = "Illegal Forward Pass",
                        Abbreviation = "IFP",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(
                            yards: 5,
                            penaltyDownConfig: PenaltyDownConfig.LossOfADown),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Holding,
                        Title = "Holding",
                        Abbreviation = "Holding",
                        FrequentlyUsed  = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(
                            yards: 10,
                            spotFoulConfig: PenaltySpotFoulConfig.Optional),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 10,
                            penaltyDownConfig: PenaltyDownConfig.ConditionalFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Encroachment,
                        Title = "Encroachment",
                        Abbreviation = "ENC",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.FalseStart,
                        Title = "False Start",
                        Abbreviation = "False Start",
                        FrequentlyUsed  = true,
                        PenaltyScope = PenaltyScope.OffenseOnly,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IneligibleDownfieldOnPass,
                        Title = "Ineligible Downfield on Pass",
                        Abbreviation = "IDP",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalFormation,
                        Title = "Illegal Formation",
                        FrequentlyUsed  = true,
                        Abbreviation = "ILF",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalMotion,
                        Title = "Illegal Motion",
                        Abbreviation = "ILM",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalSubstitution,
                        Title = "Illegal Substitution",
                        Abbreviation = "ILS",
                        FrequentlyUsed  = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalShift,
                        Title = "Illegal Shift",
                        Abbreviation = "ISH",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalSnap,
                        Title = "Illegal Snap",
                        Abbreviation = "ISP",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.RunningIntoHolder,
                        Title = "Running Into Holder",
                        Abbreviation = "RNH",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.RunningIntoTheKicker,
                        Title = "Running Into The Kicker",
                        Abbreviation = "RNK",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.ReturnFromOutOfBounds,
                        Title = "Return From Out Of Bounds",
                        Abbreviation = "ROB",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IntentionalGrounding,
                        Title = "Intentional Grounding",
                        Abbreviation = "ING",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseOnly,
                        OffenseConfig = new PenaltyTeamConfig(
                            yards: 0,
                            penaltyDownConfig: PenaltyDownConfig.LossOfADown,
                            spotFoulConfig: PenaltySpotFoulConfig.Required),
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalBat,
                        Title = "Illegal Bat",
                        Abbreviation = "BAT",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(
                            yards: 10,
                            penaltyDownConfig: PenaltyDownConfig.LossOfADown),
                        DefenseConfig = new PenaltyTeamConfig(yards: 10)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalBlockInBack,
                        Title = "Illegal Block in Back",
                        Abbreviation = "IBB",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 10),
                        DefenseConfig = new PenaltyTeamConfig(yards: 10)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.BlockBelowWaist,
                        Title = "Block Below Waist",
                        Abbreviation = "BBW",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.ChopBlock,
                        Title = "Chop Block",
                        Abbreviation = "Chop Block",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Clipping,
                        Title = "Clipping",
                        Abbreviation = "Clipping",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Fighting,
                        Title = "Fighting",
                        Abbreviation = "Fighting",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.FaceMask,
                        Title = "Face Mask",
                        Abbreviation = "Face Mask",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalBlockAfterFcSignal,
                        Title = "Illegal Block After FC Signal",
                        Abbreviation = "IBS",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(yards: 15)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalWedge,
                        Title = "Illegal Wedge",
                        Abbreviation = "IWG",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(yards: 15)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Tripping,
                        Title = "Tripping",
                        Abbreviation = "Tripping",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.UnnecessaryRoughness,
                        Title = "UNR: Unnecessary Roughness",
                        Abbreviation = "UNR",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.UnsportsmanlikeConduct,
                        Title = "UNS: Unsportsmanlike Conduct",
                        Abbreviation = "UNS",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalUseOfHands,
                        Title = "Illegal Use Of Hands",
                        Abbreviation = "IUH",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 10),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 10,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.PersonalFoul,
                        Title = "Personal Foul",
                        Abbreviation = "PF",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.HorseCollarTackle,
                        Title = "Horse Collar Tackle",
                        Abbreviation = "HCT",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.PassInterference,
                        Title = "Pass Interference",
                        Abbreviation = "PI",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown,
                            spotFoulConfig: PenaltySpotFoulConfig.Optional)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.DisconcertingSignals,
                        Title = "Disconcerting Signals",
                        Abbreviation = "DS",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.BlockingOutOfBounds,
                        Title = "Blocking Out Of Bounds",
                        Abbreviation = "BOB",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.EquipmentViolation,
                        Title = "Equipment Violation",
                        Abbreviation = "EV",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Hurdling,
                        Title = "Hurdling",
                        Abbreviation = "Hurdling",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.DefenseOnly,
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalContactWithSnapper,
                        Title = "Illegal Contact With Snapper",
                        Abbreviation = "ICWS",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.DefenseOnly,
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalTouchOfKick,
                        Title = "Illegal Touch Of Kick",
                        Abbreviation = "ITOK",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseOnly,
                        OffenseConfig = new PenaltyTeamConfig(
                            penaltyDownConfig: PenaltyDownConfig.LossOfADown,
                            yards: 0)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalTouchPass,
                        Title = "Illegal Touch-Pass",
                        Abbreviation = "ITP",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseOnly,
                        OffenseConfig = new PenaltyTeamConfig(
                            penaltyDownConfig: PenaltyDownConfig.LossOfADown,
                            yards: 0)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Leaping,
                        Title = "Leaping",
                        Abbreviation = "Leaping",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.DefenseOnly,
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Leverage,
                        Title = "Leverage",
                        Abbreviation = "Leverage",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.DefenseOnly,
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.RoughingHolder,
                        Title = "Roughing Holder",
                        Abbreviation = "RH",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.DefenseOnly,
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.RoughingThePasser,
                        Title = "Roughing The Passer",
                        Abbreviation = "RTP",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.DefenseOnly,
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.RoughingTheKicker,
                        Title = "Roughing The Kicker",
                        Abbreviation = "RTK",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.DefenseOnly,
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Targeting,
                        Title = "Targeting",
                        Abbreviation = "Targeting",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(
                            yards: 15,
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.KickCatchInterference,
                        Title = "Kick Catch Interference",
                        Abbreviation = "KCI",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseOnly,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.SidelineInterference,
                        Title = "Sideline Inteference",
                        Abbreviation = "SI",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    }
                }
            }
        };

        /// <summary>
        /// Game-setup switches. Player numbers are two characters long and cannot end in a letter.
        /// The same number may be used by more than one player, and old player numbers are enabled.
        /// Division games and game-type selection are not offered, which fits Overtime only filling
        /// in DefaultRules and leaving each game-type slot null. Print settings and the game book
        /// can both be customized.
        /// </summary>
        public GameSetupRules GameSetup => new GameSetupRules
        {
            AreOldNumbersForPlayersEnabled = true,
            IsDivisionGameAvailable = false,
            IsGameTypeSelectionAvailable = false,
            IsPlayerNumberWithLastSymbolAsLetterEnabled = false,
            IsPrintSettingsConfigurationEnabled = true,
            IsSamePlayerNumberAllowed = true,
            PlayerNumberLength = 2,
            IsGameBookCustomizable = true,
        };

        /// <summary>
        /// Betting-related flags: the risks feature is turned off, and both ending a game and
        /// entering a game action require a confirmation step. Like every other property here, each
        /// read returns a new object, so a caller that changes a flag on its copy leaves the
        /// ruleset's values unchanged.
        /// </summary>
        public BettingFeatures BettingFeatures => new BettingFeatures
        {
            IsRisksEnabled = false,
            IsGameEndConfirmationRequired = true,
            IsGameActionConfirmationRequired = true,
        };
    }
}
