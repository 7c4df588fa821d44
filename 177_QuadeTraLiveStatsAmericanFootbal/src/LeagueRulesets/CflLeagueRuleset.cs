/*
 * Supplies a fixed set of league rules through the ILeagueRuleset properties: period count,
 * timeouts, overtime by game type, coin toss choices, field size, scoring and spotting distances,
 * the penalty table, game setup options and betting switches. The class holds no fields. Every
 * property is expression-bodied, so each read builds and returns a brand-new rules object with
 * fresh arrays. Callers can therefore modify what they receive without changing the values any
 * other caller sees. Reads may happen in any order and any number of times, and no call depends on
 * another having been made first.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets
{
    /// <summary>
    /// The data contract namespace places this ruleset alongside the other types serialized under
    /// the same namespace. Because there are no fields, the rule values never come from stored
    /// state; they are rebuilt by the getters. A deserialized instance therefore reports exactly
    /// the same rules as one created with new. Code coverage tools skip the class, since it
    /// contains only constant configuration and no branching logic.
    /// </summary>
    [DataContract(Namespace = "AmericanFootball.Events")]
    [ExcludeFromCodeCoverage]
    public class CflLeagueRuleset : ILeagueRuleset
    {
        /// <summary>
        /// Regulation length is counted in periods, not minutes. Any later period belongs to
        /// overtime, which is configured separately in Overtime below.
        /// </summary>
        public int NumberOfRegulationPeriods => 4;

        /// <summary>
        /// The timeout limit is stated per half, not per period or per game. With four regulation
        /// periods, the limit covers two periods at a time. Only the two listed timeout types are
        /// offered. A new array is built on each read, so adding to or replacing the returned array
        /// does not carry over to the next call. The per-period overtime timeout limit lives
        /// separately in each game type's overtime rules.
        /// </summary>
        public TimeoutRules Timeout => new TimeoutRules
        {
            LimitPerHalf = 3,
            AvailableTypes = new[] { TimeoutType.Team, TimeoutType.Other }
        };

        /// <summary>
        /// Overtime starts from a snap at 25 yards, with 35 kickoff yards also given. Both shootout
        /// values are null, so no shootout stage is described. DefaultRules is null, and only the
        /// three named game types carry their own settings. Preseason overtime is switched off, and
        /// its period count, length and timeout limit are all zero. Regular season and postseason
        /// share the same values: overtime on, periods and length left null, one timeout per
        /// overtime period, and extra point attempts allowed. Because each read builds a new
        /// object, these nested rules cannot be changed through a previously returned instance.
        /// </summary>
        public OvertimeRules Overtime => new OvertimeRules
        {
            SnapYards = 25,
            KickoffYards = 35,
            ShootoutPeriod = null,
            ShootoutTryYards = null,

            DefaultRules = null,
            PreseasonRules = new GameTypeOvertimeRules
            {
                IsEnabled = false,
                MaxPeriods = 0,
                PeriodLengthMinutes = 0,
                TimeoutLimitPerPeriod = 0,
                IsExtraPointAttemptEnabled = true
            },
            RegularSeasonRules = new GameTypeOvertimeRules
            {
                IsEnabled = true,
                MaxPeriods = null, // infinite
                PeriodLengthMinutes = null, // no placement timer
                TimeoutLimitPerPeriod = 1,
                IsExtraPointAttemptEnabled = true
            },
            PostseasonRules = new GameTypeOvertimeRules
            {
                IsEnabled = true,
                MaxPeriods = null, // infinite
                PeriodLengthMinutes = null, // no placement timer
                TimeoutLimitPerPeriod = 1,
                IsExtraPointAttemptEnabled = true
            }
        };

        /// <summary>
        /// Choices are split by phase. A regular-period toss offers kickoff, receive or end zone.
        /// The overtime list offers offense, defense or end zone. The nth-toss selection setting is
        /// also null, like the period setting above it. After an overtime toss, play begins with a
        /// snap, which matches the overtime SnapYards value set in Overtime. Both option arrays are
        /// rebuilt on every read, so reordering or editing a returned array affects only that
        /// caller's copy.
        /// </summary>
        public CoinTossRules CoinToss => new CoinTossRules
        {
            OccursEveryNthOvertimePeriod = null, // null -> never
            WinnerTeamSelectEveryNthOvertimeToss = null,
            OvertimePlayAfterCoinToss = PlayType.Snap,
            RegularPeriodOptions = new[]
            {
                    CoinTossOption.Kickoff,
                    CoinTossOption.Receive,
                    CoinTossOption.EndZone
                },
            OvertimeOptions = new[]
            {
                    CoinTossOption.Offense,
                    CoinTossOption.Defense,
                    CoinTossOption.EndZone
                }
        };

        /// <summary>
        /// The field is measured in yards, excluding the end zones. The center line sits at half
        /// the field length: 100 / 2 = 50. Each end zone adds 10 yards beyond that length, so goal
        /// line to back line spans 10 + 100 + 10 = 120 yards overall. Choosing a yard inside the
        /// end zone is not allowed. If FieldLengthYards changes, CenterLineYards does not follow
        /// automatically and must be updated by hand to stay at the midpoint.
        /// </summary>
        public FieldRules Field => new FieldRules
        {
            IsEndZoneYardSelectionAllowed = false,
            CenterLineYards = 50,
            EndZoneLengthYards = 10,
            FieldLengthYards = 100
        };

        /// <summary>
        /// These are the scoring values and spotting distances used during play. A touchdown is
        /// worth 6 points. Adding a 1-point kicked try gives 6 + 1 = 7, and a 2-point conversion
        /// gives 6 + 2 = 8. The kicked try is spotted at 25 yards and the two-point try at 3 yards.
        /// The holder offset of -7 is the only negative distance in this block, so any code that
        /// uses it must allow a signed value. After a missed field goal, the next line of scrimmage
        /// is at least 20 yards and is not measured from the holder position. A fair catch spots
        /// the ball at 25 yards and is not treated as a touchback.
        /// </summary>
        public GameActionRules GameAction => new GameActionRules
        {
            FirstDownDistance = 10,
            ExtraPointTryYards = 25,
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
                IsTreatedAsTouchback = false
            },
            Safety = new SafetyRules
            {
                Points = 2
            },
            Snap = new SnapRules
            {
                FumbleType = SnapFumbleType.MiscFumble,
                IsFumbledSnapPlayerAvailable = false,
                IsSnapperSelectionAvailable = false
            },
            Penalty = new PenaltyRules
            {
                EnforcementSpotsConfigured = false,
                VerifyPenaltiesCanFollowPreviousAction = true,
                PenaltyDescriptions = new[]
                {
                    new PenaltyDescription
                    {
                        // Each PenaltyDescription is keyed by its Reason, and no reason appears
                        // twice in the array. Every entry sets exactly the team configs its scope
                        // names: OffenseOnly entries set only OffenseConfig, DefenseOnly entries
                        // set only DefenseConfig, and OffenseAndDefense entries set both. A few
                        // offensive fouls have 0 yards and LossOfADown, so the only penalty is the
                        // lost down. Most defensive 15-yard fouls add AutoFirstDown. Defensive
                        // holding instead uses ConditionalFirstDown. Spot-foul enforcement is
                        // required only for intentional grounding, and is optional for offensive
                        // holding and defensive pass interference. Entries that do not set
                        // FrequentlyUsed keep the property's default value.
                        Reason = PenaltyReason.Offside,
                        Title = "Offside",
                        Abbreviation = "Offside",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.DelayOfGame,
                        Title = "Delay Of Game",
                        Abbreviation = "DOG",
                        FrequentlyUsed = true,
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
                        OffenseConfig = new PenaltyTeamConfig(yards: 5, penaltyDownConfig: PenaltyDownConfig.LossOfADown),
                        DefenseConfig = new PenaltyTeamConfig(yards: 5)
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Holding,
                        Title = "Holding",
                        Abbreviation = "Holding",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 10,
                            spotFoulConfig: PenaltySpotFoulConfig.Optional),
                        DefenseConfig = new PenaltyTeamConfig(yards: 10, penaltyDownConfig: PenaltyDownConfig.ConditionalFirstDown)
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
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseOnly,
                        OffenseConfig = new PenaltyTeamConfig(yards: 5)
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
                        FrequentlyUsed = true,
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
                        FrequentlyUsed = true,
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
                            spotFoulConfig: PenaltySpotFoulConfig.Required
                        )
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalBat,
                        Title = "Illegal Bat",
                        Abbreviation = "BAT",
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 10, penaltyDownConfig: PenaltyDownConfig.LossOfADown),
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            spotFoulConfig: PenaltySpotFoulConfig.Optional
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalTouchOfKick,
                        Title = "Illegal Touch Of Kick",
                        Abbreviation = "ITOK",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseOnly,
                        OffenseConfig = new PenaltyTeamConfig(
                            yards: 0,
                            penaltyDownConfig: PenaltyDownConfig.LossOfADown
                        )
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalTouchPass,
                        Title = "Illegal Touch-Pass",
                        Abbreviation = "ITP",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseOnly,
                        OffenseConfig = new PenaltyTeamConfig(
                            yards: 0,
                            penaltyDownConfig: PenaltyDownConfig.LossOfADown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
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
                            penaltyDownConfig: PenaltyDownConfig.AutoFirstDown
                        )
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Targeting,
                        Title = "Targeting",
                        Abbreviation = "Targeting",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(yards: 15),
                        DefenseConfig = new PenaltyTeamConfig(yards: 15, penaltyDownConfig: PenaltyDownConfig.AutoFirstDown)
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
        /// Player numbers may be up to three characters long, and the last character may be a
        /// letter. Two players may not share the same number. Game type selection is enabled, which
        /// matters here because Overtime gives different settings for preseason, regular season and
        /// postseason. The division game option and old player numbers are both off. Print settings
        /// can be configured, but the game book cannot be customized. Like every other property,
        /// this object is created anew on each read.
        /// </summary>
        public GameSetupRules GameSetup => new GameSetupRules
        {
            AreOldNumbersForPlayersEnabled = false,
            IsDivisionGameAvailable = false,
            IsGameTypeSelectionAvailable = true,
            IsPlayerNumberWithLastSymbolAsLetterEnabled = true,
            IsPrintSettingsConfigurationEnabled = true,
            IsSamePlayerNumberAllowed = false,
            PlayerNumberLength = 3,
            IsGameBookCustomizable = false
        };

        /// <summary>
        /// All three betting switches are off: no risk handling, and no confirmation step for game
        /// end or for individual game actions. With nothing enabled, turning on any one of these
        /// switches is a separate, independent change that does not affect the other rules in this
        /// class.
        /// </summary>
        public BettingFeatures BettingFeatures => new BettingFeatures
        {
            IsRisksEnabled = false,
            IsGameEndConfirmationRequired = false,
            IsGameActionConfirmationRequired = false
        };
    }
}
