/*
 * Supplies one league's fixed rule values through ILeagueRuleset: the period count, timeouts,
 * overtime settings per game type, coin toss options, field size, scoring and ball-spotting
 * distances, a penalty catalogue, game setup flags and betting flags. Each property is
 * expression-bodied, so every read builds a new object graph from literals. No state is kept
 * between reads and the order of calls does not matter. A caller that changes a returned object
 * changes only its own copy. Each read of GameAction rebuilds the whole penalty list, so a caller
 * that needs it many times should keep one result.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;

#pragma warning disable CS1591

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets
{
    /// <summary>
    /// The attributes put the type under the "AmericanFootball.Events" data contract namespace and
    /// leave it out of code coverage. None of the properties carries a DataMember mark and none has
    /// a setter, so a DataContractSerializer writes no property values for this type. On the
    /// receiving side the values come from this class's code once the type is known.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class NflLeagueRuleset : ILeagueRuleset
    {
        /// <summary>
        /// The count of regular periods before any overtime. Overtime is configured separately
        /// under Overtime, by game type.
        /// </summary>
        public int NumberOfRegulationPeriods => 4;

        /// <summary>
        /// Each read returns a new TimeoutRules. LimitPerHalf caps regular-play timeouts at 3 per
        /// half. Overtime uses its own per-period limits in OvertimeRules: 2 in the regular season
        /// and 3 in the postseason. AvailableTypes holds only Team and TwoMinuteWarning, so a
        /// consumer that builds its timeout choices from this array can offer only those two.
        /// Adding a TimeoutType here makes it available in this league without any other change in
        /// this class.
        /// </summary>
        public TimeoutRules Timeout => new TimeoutRules
        {
            LimitPerHalf = 3,
            AvailableTypes = new[]
            {
                TimeoutType.Team,
                TimeoutType.TwoMinuteWarning
            }
        };

        /// <summary>
        /// Overtime spots are set once at the top (a snap at 25 yards and a kickoff at 35), and the
        /// per-game-type blocks set the rest. DefaultRules and both shootout values are null, so a
        /// consumer must choose the block that matches the game type and must accept nulls for the
        /// shootout. Preseason has IsEnabled false with zero periods, length and timeouts, so its
        /// IsExtraPointAttemptEnabled of true never comes into play unless IsEnabled is set. The
        /// regular season allows one 10-minute period with 2 timeouts and no extra point. The
        /// postseason leaves MaxPeriods null where the regular season gives 1, so no period count
        /// is set here for it.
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
                MaxPeriods = 1,
                PeriodLengthMinutes = 10,
                TimeoutLimitPerPeriod = 2,
                IsExtraPointAttemptEnabled = false
            },
            PostseasonRules = new GameTypeOvertimeRules
            {
                IsEnabled = true,
                MaxPeriods = null,
                PeriodLengthMinutes = 15,
                TimeoutLimitPerPeriod = 3,
                IsExtraPointAttemptEnabled = true
            }
        };

        /// <summary>
        /// OccursEveryNthOvertimePeriod and WinnerTeamSelectEveryNthOvertimeToss are both 2. This
        /// couples how often a toss happens in overtime with how often its winner chooses, so
        /// changing one without the other changes how the two line up. After an overtime toss the
        /// next play is a Kickoff. RegularPeriodOptions lists three choices, including EndZone, and
        /// OvertimeOptions drops EndZone. A UI that reads these arrays therefore offers an end-zone
        /// pick only for the regular-period toss.
        /// </summary>
        public CoinTossRules CoinToss => new CoinTossRules
        {
            OccursEveryNthOvertimePeriod = 2,
            WinnerTeamSelectEveryNthOvertimeToss = 2,
            OvertimePlayAfterCoinToss = PlayType.Kickoff,
            RegularPeriodOptions = new[]
            {
                CoinTossOption.Kickoff,
                CoinTossOption.Receive,
                CoinTossOption.EndZone
            },
            OvertimeOptions = new[]
            {
                CoinTossOption.Kickoff,
                CoinTossOption.Receive
            }
        };

        /// <summary>
        /// CenterLineYards 50 is half of FieldLengthYards 100. If the field length changes, the
        /// center line must change with it, because the two are stored separately and nothing here
        /// derives one from the other. EndZoneLengthYards is kept apart from FieldLengthYards, so
        /// the 100 does not include the end zones. IsEndZoneYardSelectionAllowed is true, in line
        /// with EndZone being a regular coin toss option.
        /// </summary>
        public FieldRules Field => new FieldRules
        {
            IsEndZoneYardSelectionAllowed = true,
            CenterLineYards = 50,
            EndZoneLengthYards = 10,
            FieldLengthYards = 100
        };

        /// <summary>
        /// Gathers every distance and point value used to score plays and spot the ball. Each read
        /// also rebuilds the full penalty array below. FirstDownDistance is 10 yards. Try plays
        /// start from 15 yards for a kick and 2 for a two-point attempt. A PAT scores 1 by kick, 2
        /// by touchdown and 1 by safety. HolderPositionYards is negative (-7). MissedFieldGoal sets
        /// IsNextLineOfScrimmageCalculatedFromHolderPosition, so a missed kick is placed from that
        /// offset with a floor of 20 yards. Touchbacks spot at 20, or 25 after a kickoff. A kickoff
        /// is from 35, or from 20 after a safety. A fair catch spots at 25 and is not handled as a
        /// touchback.
        /// </summary>
        public GameActionRules GameAction => new GameActionRules
        {
            FirstDownDistance = 10,
            ExtraPointTryYards = 15,
            TwoPointConversionTryYards = 2,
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
                IsNextLineOfScrimmageCalculatedFromHolderPosition = true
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
                FumbleType = SnapFumbleType.FumbledSnap,
                IsFumbledSnapPlayerAvailable = true,
                IsSnapperSelectionAvailable = true
            },
            Penalty = new PenaltyRules
            {
                EnforcementSpotsConfigured = true,
                VerifyPenaltiesCanFollowPreviousAction = false,
                PenaltyDescriptions = new[]
                {
                    new PenaltyDescription
                    {
                        // Every catalogue entry follows this shape, and entries run in
                        // alphabetical order of Title. PenaltyTeamConfig takes a number, an
                        // optional PenaltyDownConfig (null when there is none) and an optional
                        // PenaltySpotFoulConfig. Short calls such as new PenaltyTeamConfig(5)
                        // leave out the last two. DefenseOnly entries give only DefenseConfig, and
                        // most OffenseOnly entries give only OffenseConfig. EnforcementSpots is a
                        // bit set joined with "|", and All stands for every spot. The parent
                        // PenaltyRules sets EnforcementSpotsConfigured to true, and every entry
                        // here sets EnforcementSpots, so no entry depends on a default spot.
                        // FrequentlyUsed is true on twelve entries, such as Defensive Holding and
                        // False Start.
                        Reason = PenaltyReason.ChopBlock,
                        Title = "Chop Block",
                        Abbreviation = "CHB",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.Other
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Clipping,
                        Title = "Clipping",
                        Abbreviation = "CLP",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.Other
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.DefensiveDelayOfGame,
                        Title = "Defensive Delay of Game",
                        Abbreviation = "DOD",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.DefenseOnly,
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.DefensiveHolding,
                        Title = "Defensive Holding",
                        Abbreviation = "DH",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.DefenseOnly,
                        DefenseConfig = new PenaltyTeamConfig(5, PenaltyDownConfig.AutoFirstDown),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.DefensiveOffside,
                        Title = "Defensive Offside",
                        Abbreviation = "DOF",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.DefenseOnly,
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.DefensivePassInterference,
                        Title = "Defensive Pass Interference",
                        Abbreviation = "DPI",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.DefenseOnly,
                        DefenseConfig = new PenaltyTeamConfig(0, null, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Other
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.DefensiveTooManyMenOnField,
                        Title = "Defensive Too Many Men on Field",
                        Abbreviation = "DTM",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.DefenseOnly,
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.DelayOfGame,
                        Title = "Delay of Game",
                        Abbreviation = "DOG",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.DelayOfKickoff,
                        Title = "Delay of Kickoff",
                        Abbreviation = "DOK",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Disqualification,
                        Title = "Disqualification",
                        Abbreviation = "DSQ",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(0, null, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(0, null, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.All
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Encroachment,
                        Title = "Encroachment",
                        Abbreviation = "ENC",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.FaceMask,
                        Title = "Face Mask (15 Yards)",
                        Abbreviation = "FMM",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15),
                        DefenseConfig = new PenaltyTeamConfig(15, PenaltyDownConfig.AutoFirstDown),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.FairCatchInterference,
                        Title = "Fair Catch Interference",
                        Abbreviation = "FCI",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseOnly,
                        OffenseConfig = new PenaltyTeamConfig(15),
                        DefenseConfig = new PenaltyTeamConfig(15),
                        EnforcementSpots = PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.FalseStart,
                        Title = "False Start",
                        Abbreviation = "FST",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.HorseCollarTackle,
                        Title = "Horse Collar Tackle",
                        Abbreviation = "HC",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15, PenaltyDownConfig.AutoFirstDown),
                        DefenseConfig = new PenaltyTeamConfig(15, PenaltyDownConfig.AutoFirstDown),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalBat,
                        Title = "Illegal Bat",
                        Abbreviation = "BAT",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(10, PenaltyDownConfig.ConditionalLossOfADown, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(10, PenaltyDownConfig.ConditionalLossOfADown, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.All
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalBlindsideBlock,
                        Title = "Illegal Blindside Block",
                        Abbreviation = "BLI",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.Other
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalBlockAboveWaist,
                        Title = "Illegal Block Above the Waist",
                        Abbreviation = "IBW",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(10, null, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(10, null, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.Other
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalContact,
                        Title = "Illegal Contact",
                        Abbreviation = "ICT",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5, PenaltyDownConfig.AutoFirstDown),
                        DefenseConfig = new PenaltyTeamConfig(5, PenaltyDownConfig.AutoFirstDown),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalCrackback,
                        Title = "Illegal Crackback",
                        Abbreviation = "ICB",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.Other
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalDoubleTeamBlock,
                        Title = "Illegal Double-Team Block",
                        Abbreviation = "IDT",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.Other
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalFormation,
                        Title = "Illegal Formation",
                        Abbreviation = "ILF",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalForwardPass,
                        Title = "Illegal Forward Pass",
                        Abbreviation = "IFP",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5, PenaltyDownConfig.LossOfADown, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(5, PenaltyDownConfig.LossOfADown, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.Other
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalMotion,
                        Title = "Illegal Motion",
                        Abbreviation = "ILM",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalPeelback,
                        Title = "Illegal Peelback",
                        Abbreviation = "IPB",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.Other
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalShift,
                        Title = "Illegal Shift",
                        Abbreviation = "ISH",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalSubstitution,
                        Title = "Illegal Substitution",
                        Abbreviation = "ILS",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalTouchOfKick,
                        Title = "Illegal Touch Kick",
                        Abbreviation = "ITK",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalTouchPass,
                        Title = "Illegal Touch Pass",
                        Abbreviation = "ITP",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalUseOfHands,
                        Title = "Illegal Use of Hands",
                        Abbreviation = "ILH",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(10),
                        DefenseConfig = new PenaltyTeamConfig(5, PenaltyDownConfig.AutoFirstDown),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IllegalWedge,
                        Title = "Illegal Wedge",
                        Abbreviation = "WED",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(15, null, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall | PenaltyEnforcementSpots.Other
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IneligibleDownfieldKick,
                        Title = "Ineligible Downfield Kick",
                        Abbreviation = "IDK",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IneligibleDownfieldOnPass,
                        Title = "Ineligible Downfield Pass",
                        Abbreviation = "IDP",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.IntentionalGrounding,
                        Title = "Intentional Grounding",
                        Abbreviation = "ING",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(10, PenaltyDownConfig.LossOfADown, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(10, PenaltyDownConfig.LossOfADown, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Other
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.InterferenceWithOpportunityToCatch,
                        Title = "Interference with Opportunity to Catch",
                        Abbreviation = "",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15),
                        DefenseConfig = new PenaltyTeamConfig(15),
                        EnforcementSpots = PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.InvalidFairCatchSignal,
                        Title = "Invalid Fair Catch Signal",
                        Abbreviation = "IFC",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.KickCatchInterference,
                        Title = "Kick Catch Interference",
                        Abbreviation = "KCI",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15),
                        DefenseConfig = new PenaltyTeamConfig(15),
                        EnforcementSpots = PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.KickoffOutOfBounds,
                        Title = "Kickoff Out of Bounds",
                        Abbreviation = "KOB",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Leaping,
                        Title = "Leaping",
                        Abbreviation = "LEA",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15),
                        DefenseConfig = new PenaltyTeamConfig(15),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Leverage,
                        Title = "Leverage",
                        Abbreviation = "LEV",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15, PenaltyDownConfig.AutoFirstDown),
                        DefenseConfig = new PenaltyTeamConfig(15, PenaltyDownConfig.AutoFirstDown),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.BlockBelowWaist,
                        Title = "Low Block",
                        Abbreviation = "LBL",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15, PenaltyDownConfig.AutoFirstDown, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(15, PenaltyDownConfig.AutoFirstDown, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.All
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.LoweringHeadToInitiateContact,
                        Title = "Lowering the Head to Initiate Contact",
                        Abbreviation = "",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15),
                        DefenseConfig = new PenaltyTeamConfig(15),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.NeutralZoneInfraction,
                        Title = "Neutral Zone Infraction",
                        Abbreviation = "NZI",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.OffensiveHolding,
                        Title = "Offensive Holding",
                        Abbreviation = "OH",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseOnly,
                        OffenseConfig = new PenaltyTeamConfig(10, null, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.Other
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.OffensiveOffside,
                        Title = "Offensive Offside",
                        Abbreviation = "OOF",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseOnly,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.OffensivePassInterference,
                        Title = "Offensive Pass Interference",
                        Abbreviation = "OPI",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseOnly,
                        OffenseConfig = new PenaltyTeamConfig(10, null, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.OffensiveTooManyMenOnField,
                        Title = "Offensive Too Many Men on Field",
                        Abbreviation = "OTM",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseOnly,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.OffsideOnFreeKick,
                        Title = "Offside on Free Kick",
                        Abbreviation = "OFK",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.PlayerOutOfBoundsOnKick,
                        Title = "Player Out of Bounds on Kick",
                        Abbreviation = "POK",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.PlayerOutOfBoundsOnPunt,
                        Title = "Player Out of Bounds on Punt",
                        Abbreviation = "",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.RoughingTheKicker,
                        Title = "Roughing the Kicker",
                        Abbreviation = "RRK",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15, PenaltyDownConfig.AutoFirstDown),
                        DefenseConfig = new PenaltyTeamConfig(15, PenaltyDownConfig.AutoFirstDown),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.RoughingThePasser,
                        Title = "Roughing the Passer",
                        Abbreviation = "RPS",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15, PenaltyDownConfig.AutoFirstDown),
                        DefenseConfig = new PenaltyTeamConfig(15, PenaltyDownConfig.AutoFirstDown),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.RunningIntoTheKicker,
                        Title = "Running into the Kicker",
                        Abbreviation = "RNK",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.ShortFreeKick,
                        Title = "Short Free Kick",
                        Abbreviation = "SFK",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(5),
                        DefenseConfig = new PenaltyTeamConfig(5),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Taunting,
                        Title = "Taunting",
                        Abbreviation = "TAU",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15),
                        DefenseConfig = new PenaltyTeamConfig(15, PenaltyDownConfig.AutoFirstDown),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.Tripping,
                        Title = "Tripping",
                        Abbreviation = "TRP",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(10, null, PenaltySpotFoulConfig.Required),
                        DefenseConfig = new PenaltyTeamConfig(10, null, PenaltySpotFoulConfig.Required),
                        EnforcementSpots = PenaltyEnforcementSpots.All
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.UnnecessaryRoughness,
                        Title = "Unnecessary Roughness",
                        Abbreviation = "UNR",
                        FrequentlyUsed = true,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15),
                        DefenseConfig = new PenaltyTeamConfig(15, PenaltyDownConfig.AutoFirstDown),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    },
                    new PenaltyDescription
                    {
                        Reason = PenaltyReason.UnsportsmanlikeConduct,
                        Title = "Unsportsmanlike Conduct",
                        Abbreviation = "UNS",
                        FrequentlyUsed = false,
                        PenaltyScope = PenaltyScope.OffenseAndDefense,
                        OffenseConfig = new PenaltyTeamConfig(15),
                        DefenseConfig = new PenaltyTeamConfig(15),
                        EnforcementSpots = PenaltyEnforcementSpots.Previous | PenaltyEnforcementSpots.Succeeding | PenaltyEnforcementSpots.DeadBall
                    }
                }
            }
        };

        /// <summary>
        /// Player numbers are up to 3 characters long, and the last character may be a letter,
        /// since IsPlayerNumberWithLastSymbolAsLetterEnabled is true. A value like "12A" fits both
        /// rules. IsSamePlayerNumberAllowed is false, so setup should reject two players sharing a
        /// number. Old player numbers, print settings configuration and game book customization are
        /// turned off. Division games and game type selection are turned on. Game type selection
        /// ties in with Overtime, which uses separate rules for preseason, regular season and
        /// postseason.
        /// </summary>
        public GameSetupRules GameSetup => new GameSetupRules
        {
            AreOldNumbersForPlayersEnabled = false,
            IsDivisionGameAvailable = true,
            IsGameTypeSelectionAvailable = true,
            IsPlayerNumberWithLastSymbolAsLetterEnabled = true,
            IsPrintSettingsConfigurationEnabled = false,
            IsSamePlayerNumberAllowed = false,
            PlayerNumberLength = 3,
            IsGameBookCustomizable = false
        };

        /// <summary>
        /// All three betting flags are on and come back as a new object on each read. Risks are
        /// enabled. Both the end of the game and each game action need a confirmation before they
        /// count, so a consumer reading these flags must add a confirmation step to both paths.
        /// </summary>
        public BettingFeatures BettingFeatures => new BettingFeatures()
        {
            IsRisksEnabled = true,
            IsGameEndConfirmationRequired = true,
            IsGameActionConfirmationRequired = true
        };
    }
}
