/*
 * Translates basketball ruleset models into the hub's own view-model enums and arrays. The
 * collection methods read a list from SetupRules, GameRules, FoulRules, ShotRules, TurnoverRules
 * or HeadCoachChallengeRules, often resolving it for one game through Get with a
 * GeneralGameInfoDtoV2. They then pass each element through one of the single-value converters
 * further down. The enum converters are switch expressions that pair each ruleset member with the
 * hub member of the same or near-identical name, and they throw ArgumentOutOfRangeException for
 * anything they do not list. Every collection method ends in ToArray, so conversion and any such
 * exception happen during the call rather than when the caller later enumerates the result. The
 * class keeps no state, so the methods can be called in any order and independently of one
 * another.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using FoulSubtype = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul.FoulSubtype;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Setups;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets.Extensions;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    /// <summary>
    /// Ruleset and hub types share several names, such as FoulSubtype, SignatureType, HeightFormat
    /// and the cardinality types, so most signatures spell out full namespaces. Because of the
    /// FoulSubtype alias in the usings, the bare name FoulSubtype in this file means the hub enum,
    /// and the ruleset one is always written with its Rulesets prefix.
    /// </summary>
    public static class GameRulesetHubExtensions
    {
        /// <summary>
        /// Builds one hub cardinality per ruleset entry through ToHubTeamStaffCardinality, keeping
        /// the source order. An empty TeamStaffCardinalities gives an empty array, and a null one
        /// makes Select throw ArgumentNullException.
        /// </summary>
        public static TeamStaffCardinality[] ToHubTeamStaffCardinalities(this SetupRules rules)
        {
            return rules.TeamStaffCardinalities.Select(x => x.ToHubTeamStaffCardinality()).ToArray();
        }

        /// <summary>
        /// Same shape as ToHubTeamStaffCardinalities, applied to OfficialCardinalities and
        /// converted through ToHubOfficialsCardinality, with the order kept. An empty list gives an
        /// empty array.
        /// </summary>
        public static OfficialsCardinality[] ToHubOfficialCardinalities(this SetupRules rules)
        {
            return rules.OfficialCardinalities.Select(x =>  x.ToHubOfficialsCardinality()).ToArray();
        }

        /// <summary>
        /// Copies Min and Max unchanged and converts only the member type, through
        /// ToEventTeamMemberType from the shared aggregator extensions. For example, an entry with
        /// Min 0 and Max 2 becomes a hub entry with the converted type and the same 0 and 2. The
        /// parameter is fully qualified because the unqualified TeamStaffCardinality here is the
        /// hub type being returned.
        /// </summary>
        public static TeamStaffCardinality ToHubTeamStaffCardinality(
            this QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups.TeamStaffCardinality value)
        {
            return new(value.TeamMemberType.ToEventTeamMemberType(), value.Min, value.Max);
        }

        /// <summary>
        /// Same construction as ToHubTeamStaffCardinality: the official type goes through
        /// ToEventOfficialType, and Min and Max pass through as they are. The target-typed new
        /// builds the hub OfficialsCardinality named in the return type.
        /// </summary>
        public static OfficialsCardinality ToHubOfficialsCardinality(
            this QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups.OfficialsCardinality value)
        {
            return new(value.OfficialType.ToEventOfficialType(), value.Min, value.Max);
        }

        /// <summary>
        /// Maps the ruleset timeout kinds to the hub kinds of the same name. The unqualified
        /// TimeoutSubtype in the arms resolves to the ruleset enum through the
        /// Rulesets.Models.Actions using. The hub enum, spelled TimeOutSubtype, is always written
        /// out in full.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype ToHubTimeOutSubtype(
            this QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions.TimeoutSubtype value)
        {
            // Only Full, Short, Officials and Commercial are accepted. Any other value, including
            // a number cast into the enum, throws ArgumentOutOfRangeException carrying that value,
            // so a ruleset timeout kind without an arm here cannot reach the hub.
            return value switch
            {
                TimeoutSubtype.Full => Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype.Full,
                TimeoutSubtype.Short => Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype.Short,
                TimeoutSubtype.Officials => Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype.Officials,
                TimeoutSubtype.Commercial => Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype.Commercial,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };
        }

        /// <summary>
        /// Maps the two height formats by name, Centimeters and Feet, from the ruleset setup enum
        /// to the hub configuration enum. Any other value throws ArgumentOutOfRangeException with
        /// the offending value.
        /// </summary>
        public static Match.Configuration.HeightFormat ToHubHeightFormat(
            this QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups.HeightFormat value)
        {
            return value switch
            {
                QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups.HeightFormat.Centimeters => Match.Configuration.HeightFormat.Centimeters,
                QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups.HeightFormat.Feet => Match.Configuration.HeightFormat.Feet,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };
        }

        /// <summary>
        /// Converts the jump ball reasons listed in the game rules one by one through
        /// ToHubJumpBallSituationReason, keeping their order. A single unmapped reason makes the
        /// whole call throw, because ToArray runs the conversion immediately.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason[]
            ToHubJumpBallSituationReasons(
                this QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games.GameRules rules)
        {
            return rules.JumpBallSituationReasons.Select(x => x.ToHubJumpBallSituationReason())
                .ToArray();
        }

        /// <summary>
        /// Same projection as ToHubJumpBallSituationReasons, but over the separate
        /// JumpBallSituationReasonsTurnoverWithSteal list. The two lists can differ in content
        /// while sharing one converter.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason[]
            ToHubJumpBallSituationReasonsTurnoverWithSteal(
                this QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games.GameRules rules)
        {
            return rules.JumpBallSituationReasonsTurnoverWithSteal.Select(x => x.ToHubJumpBallSituationReason())
                .ToArray();
        }

        /// <summary>
        /// Produces one view model per post-game signature, in configuration order. Each pairs the
        /// hub enum value with a SignatureId whose Type is the ruleset enum member's name.
        /// </summary>
        public static Match.SignatureTypeViewModel[] ToHubAvailablePostGameSignatures(
            this QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games.GameRules rules)
        {
            // In the object initializer, SignatureType is assigned before SignatureId, so an
            // unmapped signature throws from ToHubSignatureType before its string is taken. Type
            // comes from the enum's ToString, so Team1Coach yields "Team1Coach", and renaming a
            // ruleset member changes the identifier that clients receive.
            return rules.Configuration.AvailablePostGameSignatures.Select(signature => new Match.SignatureTypeViewModel
            {
                SignatureType = signature.ToHubSignatureType(),
                SignatureId = new QuadeTra.LiveStats.Hubs.Signatures.Models.SignatureId
                {
                    Type = signature.ToString()
                }
            }).ToArray();
        }
        
        /// <summary>
        /// Maps the eleven signature roles one to one by name. The short Rulesets prefix resolves
        /// against the enclosing QuadeTra.LiveStats.Basketball namespace. Any other value throws
        /// ArgumentOutOfRangeException, which also aborts whichever of the three signature list
        /// methods called it.
        /// </summary>
        public static Match.SignatureType ToHubSignatureType(
            this QuadeTra.LiveStats.Basketball.Rulesets.Models.Games.SignatureType value)
        {
            return value switch
            {
                Rulesets.Models.Games.SignatureType.Scorer => Match.SignatureType.Scorer,
                Rulesets.Models.Games.SignatureType.AssistantScorer => Match.SignatureType.AssistantScorer,
                Rulesets.Models.Games.SignatureType.Timer => Match.SignatureType.Timer,
                Rulesets.Models.Games.SignatureType.ShotClockOperator => Match.SignatureType.ShotClockOperator,
                Rulesets.Models.Games.SignatureType.Umpire1 => Match.SignatureType.Umpire1,
                Rulesets.Models.Games.SignatureType.Umpire2 => Match.SignatureType.Umpire2,
                Rulesets.Models.Games.SignatureType.CrewChief => Match.SignatureType.CrewChief,
                Rulesets.Models.Games.SignatureType.Team1Protest => Match.SignatureType.Team1Protest,
                Rulesets.Models.Games.SignatureType.Team2Protest => Match.SignatureType.Team2Protest,
                Rulesets.Models.Games.SignatureType.Team1Coach => Match.SignatureType.Team1Coach,
                Rulesets.Models.Games.SignatureType.Team2Coach => Match.SignatureType.Team2Coach,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };
        }

        /// <summary>
        /// Same pairing as ToHubAvailablePostGameSignatures, drawn from
        /// AvailableGameProtestSignatures. The three signature list methods have identical bodies,
        /// so a change to how SignatureId is built has to be repeated in each to keep them
        /// consistent.
        /// </summary>
        public static Match.SignatureTypeViewModel[] ToHubAvailableGameProtestSignatures(
            this QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games.GameRules rules)
        {
            return rules.Configuration.AvailableGameProtestSignatures.Select(signature => new Match.SignatureTypeViewModel
            {
                SignatureType = signature.ToHubSignatureType(),
                SignatureId = new QuadeTra.LiveStats.Hubs.Signatures.Models.SignatureId
                {
                    Type = signature.ToString()
                }
            }).ToArray();
        }
        
        /// <summary>
        /// Same pairing again for AvailablePreGameSignatures: hub enum value plus a SignatureId
        /// typed by the member name. An empty configured list produces an empty array.
        /// </summary>
        public static Match.SignatureTypeViewModel[] ToHubAvailablePreGameSignatures(
            this QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games.GameRules rules)
        {
            return rules.Configuration.AvailablePreGameSignatures.Select(signature => new Match.SignatureTypeViewModel
            {
                SignatureType = signature.ToHubSignatureType(),
                SignatureId = new QuadeTra.LiveStats.Hubs.Signatures.Models.SignatureId
                {
                    Type = signature.ToString()
                }
            }).ToArray();
        }

        /// <summary>
        /// Six jump ball reasons map by name: HeldBall, OutOfBoundsLooseBall, ContestedRebound,
        /// BlockTieUp, OutOfBoundsRebound and LodgedBall. A reason listed in either game-rules list
        /// but missing here throws ArgumentOutOfRangeException out of the list method that asked
        /// for it.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason
            ToHubJumpBallSituationReason(
                this QuadeTra.LiveStats.Basketball.Rulesets.Models.Games.JumpBallSituationReason value)
        {
            return value switch
            {
                Rulesets.Models.Games.JumpBallSituationReason.HeldBall =>
                    Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason.HeldBall,
                Rulesets.Models.Games.JumpBallSituationReason.OutOfBoundsLooseBall => Match.ActionLogging.ActionViewModels.JumpBall
                    .JumpBallSituationReason.OutOfBoundsLooseBall,
                Rulesets.Models.Games.JumpBallSituationReason.ContestedRebound => Match.ActionLogging.ActionViewModels.JumpBall
                    .JumpBallSituationReason.ContestedRebound,
                Rulesets.Models.Games.JumpBallSituationReason.BlockTieUp => Match.ActionLogging.ActionViewModels.JumpBall
                    .JumpBallSituationReason.BlockTieUp,
                Rulesets.Models.Games.JumpBallSituationReason.OutOfBoundsRebound => Match.ActionLogging.ActionViewModels
                    .JumpBall.JumpBallSituationReason.OutOfBoundsRebound,
                Rulesets.Models.Games.JumpBallSituationReason.LodgedBall =>
                    Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason.LodgedBall,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };
        }

        /// <summary>
        /// Resolves the personal foul configuration for the given game as a jagged array of ruleset
        /// subtypes, then converts each inner array separately so the grouping survives. For
        /// example, [[Personal, Offensive], [Technical]] becomes the hub [[Personal, Offensive],
        /// [Technical]] with the same lengths and order. The return type uses the alias and so
        /// means the hub FoulSubtype.
        /// </summary>
        public static FoulSubtype[][] ToHubPersonalFouls(this FoulRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            // The explicit type argument has to name the ruleset FoulSubtype with its prefix,
            // since the bare name here is the hub alias. An empty outer array yields an empty
            // result, and an empty inner group stays an empty inner array.
            return rules.Configuration.PersonalFouls
                .Get<Rulesets.Models.Actions.FoulSubtype[][]>(generalGameInfo)
                .Select(x => x.Select(y => y.ToHubFoulSubtype()).ToArray()).ToArray();
        }

        /// <summary>
        /// Same two-level conversion as ToHubPersonalFouls, applied to the PregameFouls
        /// configuration resolved for this game.
        /// </summary>
        public static FoulSubtype[][] ToHubPregameFouls(this FoulRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.PregameFouls
                .Get<Rulesets.Models.Actions.FoulSubtype[][]>(generalGameInfo)
                .Select(x => x.Select(y => y.ToHubFoulSubtype()).ToArray()).ToArray();
        }

        /// <summary>
        /// Same two-level conversion, applied to PeriodPendingFouls. Inner group boundaries are
        /// preserved exactly.
        /// </summary>
        public static FoulSubtype[][] ToHubPeriodPendingFouls(this FoulRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.PeriodPendingFouls
                .Get<Rulesets.Models.Actions.FoulSubtype[][]>(generalGameInfo)
                .Select(x => x.Select(y => y.ToHubFoulSubtype()).ToArray()).ToArray();
        }

        /// <summary>
        /// Same two-level conversion, applied to TechnicalFouls resolved for this game.
        /// </summary>
        public static FoulSubtype[][] ToHubTechnicalFouls(this FoulRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.TechnicalFouls
                .Get<Rulesets.Models.Actions.FoulSubtype[][]>(generalGameInfo)
                .Select(x => x.Select(y => y.ToHubFoulSubtype()).ToArray()).ToArray();
        }

        /// <summary>
        /// Same two-level conversion, applied to TeamTechnicalFouls.
        /// </summary>
        public static FoulSubtype[][] ToHubTeamTechnicalFouls(this FoulRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.TeamTechnicalFouls
                .Get<Rulesets.Models.Actions.FoulSubtype[][]>(generalGameInfo)
                .Select(x => x.Select(y => y.ToHubFoulSubtype()).ToArray()).ToArray();
        }

        /// <summary>
        /// Same two-level conversion, applied to BenchTechnicalFouls.
        /// </summary>
        public static FoulSubtype[][] ToHubBenchTechnicalFouls(this FoulRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.BenchTechnicalFouls
                .Get<Rulesets.Models.Actions.FoulSubtype[][]>(generalGameInfo)
                .Select(x => x.Select(y => y.ToHubFoulSubtype()).ToArray()).ToArray();
        }

        /// <summary>
        /// Same two-level conversion, applied to CoachTechnicalFouls.
        /// </summary>
        public static FoulSubtype[][] ToHubCoachTechnicalFouls(this FoulRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.CoachTechnicalFouls
                .Get<Rulesets.Models.Actions.FoulSubtype[][]>(generalGameInfo)
                .Select(x => x.Select(y => y.ToHubFoulSubtype()).ToArray()).ToArray();
        }

        /// <summary>
        /// Same two-level conversion, applied to CompensationFouls. This one is jagged, whereas
        /// CompensationBenchFouls and CompensationCoachFouls further down are flat lists.
        /// </summary>
        public static FoulSubtype[][] ToHubCompensationFouls(this FoulRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.CompensationFouls
                .Get<Rulesets.Models.Actions.FoulSubtype[][]>(generalGameInfo)
                .Select(x => x.Select(y => y.ToHubFoulSubtype()).ToArray()).ToArray();
        }

        /// <summary>
        /// Flat conversion of the subtypes in FoulsWithNoFoulOn for this game. Unlike its
        /// neighbours, it reads the list from the rules object itself rather than from
        /// rules.Configuration.
        /// </summary>
        public static FoulSubtype[] ToHubFoulsWithNoFoulOn(this FoulRules rules, DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            // Get is called without an explicit type argument here, so the element type is
            // whatever that member's Get returns. Each element then passes through
            // ToHubFoulSubtype.
            return rules.FoulsWithNoFoulOn.Get(generalGameInfo).Select(x => x.ToHubFoulSubtype()).ToArray();
        }
        
        /// <summary>
        /// Flat conversion of RequiredFoulOnTypes from the configuration, resolved for this game,
        /// with each element passed through ToHubFoulSubtype and the order kept.
        /// </summary>
        public static FoulSubtype[] ToHubRequiredFoulOnTypes(this FoulRules rules, DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.RequiredFoulOnTypes.Get(generalGameInfo).Select(x => x.ToHubFoulSubtype()).ToArray();
        }

        /// <summary>
        /// Flat counterpart to ToHubCompensationFouls, for bench compensation fouls. It yields a
        /// single array rather than groups.
        /// </summary>
        public static FoulSubtype[] ToHubCompensationBenchFouls(this FoulRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.CompensationBenchFouls.Get(generalGameInfo)
                .Select(x => x.ToHubFoulSubtype()).ToArray();
        }

        /// <summary>
        /// Flat conversion for coach compensation fouls, built the same way as
        /// ToHubCompensationBenchFouls.
        /// </summary>
        public static FoulSubtype[] ToHubCompensationCoachFouls(this FoulRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.CompensationCoachFouls.Get(generalGameInfo)
                .Select(x => x.ToHubFoulSubtype()).ToArray();
        }

        /// <summary>
        /// Converts the inside-the-paint shot groups for the game through ToHubFieldGoalSubtype,
        /// keeping the jagged shape. For example, [[Dunk, Layup], [HookShot]] maps to hub
        /// FieldGoalSubtype groups with the same members in the same order.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype[][] ToHubInsideThePaint(
            this QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots.ShotRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {

            // ShotSubtype in the type argument is the ruleset enum from the
            // Rulesets.Models.Actions using. ToArray at both levels forces conversion now, so an
            // unmapped shot throws inside this call.
            return rules.Configuration.InsideThePaint
                .Get<ShotSubtype[][]>(generalGameInfo)
                .Select(x => x.Select(y => y.ToHubFieldGoalSubtype()).ToArray())
                .ToArray();
        }

        /// <summary>
        /// Same conversion over InsideThePaintForEdit, a separate configuration entry from
        /// InsideThePaint that can hold different groups.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype[][] ToHubInsideThePaintForEdit(
            this QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots.ShotRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.InsideThePaintForEdit
                .Get<ShotSubtype[][]>(generalGameInfo)
                .Select(x => x.Select(y => y.ToHubFieldGoalSubtype()).ToArray())
                .ToArray();
        }

        /// <summary>
        /// Same jagged shot conversion, applied to OutsideThePaint resolved for this game.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype[][] ToHubOutsideThePaint(
            this QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots.ShotRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.OutsideThePaint
                .Get<ShotSubtype[][]>(generalGameInfo)
                .Select(x => x.Select(y => y.ToHubFieldGoalSubtype()).ToArray())
                .ToArray();
        }

        /// <summary>
        /// Same jagged shot conversion, applied to ThreePoints resolved for this game.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype[][] ToHubThreePoints(
            this QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots.ShotRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.ThreePoints
                .Get<ShotSubtype[][]>(generalGameInfo)
                .Select(x => x.Select(y => y.ToHubFieldGoalSubtype()).ToArray())
                .ToArray();
        }

        /// <summary>
        /// QuickShot is configured as a flat array, not groups, so only one level of conversion is
        /// applied.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype[] ToHubQuickShot(
            this QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots.ShotRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            // Each ruleset shot subtype goes through ToHubFieldGoalSubtype in order. An empty
            // configured array gives an empty hub array.
            return rules.Configuration.QuickShot
                .Get<ShotSubtype[]>(generalGameInfo)
                .Select(x => x.ToHubFieldGoalSubtype())
                .ToArray();
        }

        /// <summary>
        /// Resolves the team turnover subtypes for the game and converts each element through
        /// ToHubTurnoverSubtype. TurnoverSubtype in the type argument is the ruleset enum, because
        /// the hub enum is not imported.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype[] ToHubTeamTurnovers(
            this QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Turnovers.TurnoverRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.TeamTurnovers
                .Get<TurnoverSubtype[]>(generalGameInfo)
                .Select(y => y.ToHubTurnoverSubtype())
                .ToArray();
        }

        /// <summary>
        /// Same flat conversion as ToHubTeamTurnovers, applied to PersonalTurnovers.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype[] ToHubPersonalTurnovers(
            this QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Turnovers.TurnoverRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            return rules.Configuration.PersonalTurnovers
                .Get<TurnoverSubtype[]>(generalGameInfo)
                .Select(y => y.ToHubTurnoverSubtype())
                .ToArray();
        }

        /// <summary>
        /// Maps every foul subtype the hub accepts, by name. The parameter carries the Rulesets
        /// prefix because the bare FoulSubtype is aliased to the hub enum. All twelve foul list
        /// methods above pass each element through here.
        /// </summary>
        public static FoulSubtype ToHubFoulSubtype(this Rulesets.Models.Actions.FoulSubtype subtype)
        {
            // The mapping goes by member name, not numeric value, so the two enums may order or
            // number their members differently without harm. A subtype with no arm here, or an
            // undefined numeric value, throws ArgumentOutOfRangeException with that value, which
            // aborts the whole list conversion that asked for it.
            return subtype switch
            {
                Rulesets.Models.Actions.FoulSubtype.None => FoulSubtype.None,
                Rulesets.Models.Actions.FoulSubtype.Offensive => FoulSubtype.Offensive,
                Rulesets.Models.Actions.FoulSubtype.Shooting => FoulSubtype.Shooting,
                Rulesets.Models.Actions.FoulSubtype.NonShooting => FoulSubtype.NonShooting,
                Rulesets.Models.Actions.FoulSubtype.Technical => FoulSubtype.Technical,
                Rulesets.Models.Actions.FoulSubtype.Unsportsmanlike => FoulSubtype.Unsportsmanlike,
                Rulesets.Models.Actions.FoulSubtype.UnsportsmanlikeShooting => FoulSubtype.UnsportsmanlikeShooting,
                Rulesets.Models.Actions.FoulSubtype.Disqualifying => FoulSubtype.Disqualifying,
                Rulesets.Models.Actions.FoulSubtype.DisqualifyingShooting => FoulSubtype.DisqualifyingShooting,
                Rulesets.Models.Actions.FoulSubtype.BenchTechnical => FoulSubtype.BenchTechnical,
                Rulesets.Models.Actions.FoulSubtype.CoachTechnical => FoulSubtype.CoachTechnical,
                Rulesets.Models.Actions.FoulSubtype.CoachDisqualifying => FoulSubtype.CoachDisqualifying,
                Rulesets.Models.Actions.FoulSubtype.ClassATechnical => FoulSubtype.ClassATechnical,
                Rulesets.Models.Actions.FoulSubtype.ClassACoachTechnical => FoulSubtype.ClassACoachTechnical,
                Rulesets.Models.Actions.FoulSubtype.ClassABenchTechnical => FoulSubtype.ClassABenchTechnical,
                Rulesets.Models.Actions.FoulSubtype.ClassBTechnical => FoulSubtype.ClassBTechnical,
                Rulesets.Models.Actions.FoulSubtype.ClassBCoachTechnical => FoulSubtype.ClassBCoachTechnical,
                Rulesets.Models.Actions.FoulSubtype.ClassBBenchTechnical => FoulSubtype.ClassBBenchTechnical,
                Rulesets.Models.Actions.FoulSubtype.AdministrativeTechnical => FoulSubtype.AdministrativeTechnical,
                Rulesets.Models.Actions.FoulSubtype.DoubleTechnical => FoulSubtype.DoubleTechnical,
                Rulesets.Models.Actions.FoulSubtype.DoubleCoachTechnical => FoulSubtype.DoubleCoachTechnical,
                Rulesets.Models.Actions.FoulSubtype.DoubleBenchTechnical => FoulSubtype.DoubleBenchTechnical,
                Rulesets.Models.Actions.FoulSubtype.Flagrant2Technical => FoulSubtype.Flagrant2Technical,
                Rulesets.Models.Actions.FoulSubtype.Flagrant => FoulSubtype.Flagrant,
                Rulesets.Models.Actions.FoulSubtype.Flagrant1 => FoulSubtype.Flagrant1,
                Rulesets.Models.Actions.FoulSubtype.Flagrant2 => FoulSubtype.Flagrant2,
                Rulesets.Models.Actions.FoulSubtype.FlagrantShooting => FoulSubtype.FlagrantShooting,
                Rulesets.Models.Actions.FoulSubtype.ContactDeadBallTechnical => FoulSubtype.ContactDeadBallTechnical,
                Rulesets.Models.Actions.FoulSubtype.IndirectCoachTechnical =>
                    FoulSubtype.IndirectCoachTechnical,
                Rulesets.Models.Actions.FoulSubtype.DirectCoachTechnical => FoulSubtype.DirectCoachTechnical,
                Rulesets.Models.Actions.FoulSubtype.PlayerTechnical => FoulSubtype.PlayerTechnical,
                Rulesets.Models.Actions.FoulSubtype.Personal => FoulSubtype.Personal,
                Rulesets.Models.Actions.FoulSubtype.LooseBall => FoulSubtype.LooseBall,
                Rulesets.Models.Actions.FoulSubtype.Double => FoulSubtype.Double,
                Rulesets.Models.Actions.FoulSubtype.TechnicalLifting => FoulSubtype.TechnicalLifting,
                Rulesets.Models.Actions.FoulSubtype.Intentional => FoulSubtype.Intentional,
                Rulesets.Models.Actions.FoulSubtype.ThrowIn => FoulSubtype.ThrowIn,
                Rulesets.Models.Actions.FoulSubtype.DelayHuddlesBenchTechnical =>
                    FoulSubtype.DelayHuddlesBenchTechnical,
                Rulesets.Models.Actions.FoulSubtype.DelayCourtNotReadyBenchTechnical => FoulSubtype
                    .DelayCourtNotReadyBenchTechnical,
                Rulesets.Models.Actions.FoulSubtype.DelayBoundaryPlaneBenchTechnical => FoulSubtype
                    .DelayBoundaryPlaneBenchTechnical,
                Rulesets.Models.Actions.FoulSubtype.DelayInterferingWithBallBenchTechnical => FoulSubtype
                    .DelayInterferingWithBallBenchTechnical,
                Rulesets.Models.Actions.FoulSubtype.FakingBeingFouledBenchTechnical => FoulSubtype
                    .FakingBeingFouledBenchTechnical,
                Rulesets.Models.Actions.FoulSubtype.Fighting => FoulSubtype.Fighting,
                Rulesets.Models.Actions.FoulSubtype.FightingActiveInvolvement => FoulSubtype.FightingActiveInvolvement,
                Rulesets.Models.Actions.FoulSubtype.FightingLeavingBenchArea => FoulSubtype.FightingLeavingBenchArea,
                Rulesets.Models.Actions.FoulSubtype.ExcessiveTimeoutTechnical => FoulSubtype.ExcessiveTimeoutTechnical,
                Rulesets.Models.Actions.FoulSubtype.TooManyPlayersParticipatingTechnical => FoulSubtype
                    .TooManyPlayersParticipatingTechnical,
                Rulesets.Models.Actions.FoulSubtype.TechnicalCategory1 => FoulSubtype.TechnicalCategory1,
                Rulesets.Models.Actions.FoulSubtype.TechnicalCategory2 => FoulSubtype.TechnicalCategory2,
                Rulesets.Models.Actions.FoulSubtype.Disruptive => FoulSubtype.Disruptive,
                Rulesets.Models.Actions.FoulSubtype.DisruptiveShooting => FoulSubtype.DisruptiveShooting,
                Rulesets.Models.Actions.FoulSubtype.BenchTechnicalCategory1 => FoulSubtype.BenchTechnicalCategory1,
                Rulesets.Models.Actions.FoulSubtype.CoachTechnicalCategory1 => FoulSubtype.CoachTechnicalCategory1,
                _ => throw new ArgumentOutOfRangeException(nameof(subtype), subtype, null)
            };
        }

        /// <summary>
        /// Translates a ruleset ShotSubtype into the hub FieldGoalSubtype member by member,
        /// including None. It serves the four jagged shot methods and ToHubQuickShot, and any value
        /// it does not list throws ArgumentOutOfRangeException.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype ToHubFieldGoalSubtype(
            this QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions.ShotSubtype subtype)
        {
            return subtype switch
            {
                Rulesets.Models.Actions.ShotSubtype.None => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.None,
                Rulesets.Models.Actions.ShotSubtype.Dunk => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.Dunk,
                Rulesets.Models.Actions.ShotSubtype.Layup => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.Layup,
                Rulesets.Models.Actions.ShotSubtype.JumpShot => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.JumpShot,
                Rulesets.Models.Actions.ShotSubtype.AlleyOop => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.AlleyOop,
                Rulesets.Models.Actions.ShotSubtype.FloatingJumpShot => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype
                    .FloatingJumpShot,
                Rulesets.Models.Actions.ShotSubtype.FadeAwayJumpShot => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype
                    .FadeAwayJumpShot,
                Rulesets.Models.Actions.ShotSubtype.TurnaroundJumpShot => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype
                    .TurnaroundJumpShot,
                Rulesets.Models.Actions.ShotSubtype.StepBackJumpShot => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype
                    .StepBackJumpShot,
                Rulesets.Models.Actions.ShotSubtype.PullUpJumpShot => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype
                    .PullUpJumpShot,
                Rulesets.Models.Actions.ShotSubtype.HookShot => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.HookShot,
                Rulesets.Models.Actions.ShotSubtype.DrivingLayup => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype
                    .DrivingLayup,
                Rulesets.Models.Actions.ShotSubtype.WrongBasket => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype
                    .WrongBasket,
                Rulesets.Models.Actions.ShotSubtype.ReverseLayup => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype
                    .ReverseLayup,
                Rulesets.Models.Actions.ShotSubtype.EuroStep => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.EuroStep,
                Rulesets.Models.Actions.ShotSubtype.AlleyOopDunk => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype
                    .AlleyOopDunk,
                Rulesets.Models.Actions.ShotSubtype.TipInDunk => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype.TipInDunk,
                Rulesets.Models.Actions.ShotSubtype.TipInLayup => Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype
                    .TipInLayup,
                _ => throw new ArgumentOutOfRangeException(nameof(subtype), subtype, null)
            };
        }

        /// <summary>
        /// Maps ruleset turnover subtypes onto the hub enum. One arm pairs by meaning rather than
        /// exact spelling: ruleset OutOfBounds becomes hub OutofBounds, so a search by exact name
        /// misses it.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype ToHubTurnoverSubtype(
            this QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions.TurnoverSubtype subtype)
        {
            // Twenty-one subtypes are listed, and unlike the foul and shot maps there is no None
            // arm. Any value not listed throws ArgumentOutOfRangeException, which
            // ToHubTeamTurnovers and ToHubPersonalTurnovers pass up to their callers.
            return subtype switch
            {
                Rulesets.Models.Actions.TurnoverSubtype.OffensiveGoalTending => Match.ActionLogging.ActionViewModels.Turnover
                    .TurnoverSubtype.OffensiveGoalTending,
                Rulesets.Models.Actions.TurnoverSubtype.BallHandling => Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype
                    .BallHandling,
                Rulesets.Models.Actions.TurnoverSubtype.BadPass => Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.BadPass,
                Rulesets.Models.Actions.TurnoverSubtype.OverAndBack =>
                    Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.OverAndBack,
                Rulesets.Models.Actions.TurnoverSubtype.BackCourt =>
                    Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.BackCourt,
                Rulesets.Models.Actions.TurnoverSubtype.DoubleDribble =>
                    Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.DoubleDribble,
                Rulesets.Models.Actions.TurnoverSubtype.OutOfBounds =>
                    Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.OutofBounds,
                Rulesets.Models.Actions.TurnoverSubtype.Travel => Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.Travel,
                Rulesets.Models.Actions.TurnoverSubtype.ShotClock =>
                    Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.ShotClock,
                Rulesets.Models.Actions.TurnoverSubtype.Offensive => Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype
                    .Offensive,
                Rulesets.Models.Actions.TurnoverSubtype.Sec3 => Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.Sec3,
                Rulesets.Models.Actions.TurnoverSubtype.Sec5 => Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.Sec5,
                Rulesets.Models.Actions.TurnoverSubtype.Sec8 => Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.Sec8,
                Rulesets.Models.Actions.TurnoverSubtype.Sec24 => Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.Sec24,
                Rulesets.Models.Actions.TurnoverSubtype.Other => Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype
                    .Other,
                Rulesets.Models.Actions.TurnoverSubtype.LostBall =>
                    Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.LostBall,
                Rulesets.Models.Actions.TurnoverSubtype.PlayerOutOfBounds =>
                    Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.PlayerOutOfBounds,
                Rulesets.Models.Actions.TurnoverSubtype.Dribbling =>
                    Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.Dribbling,
                Rulesets.Models.Actions.TurnoverSubtype.JumpBall =>
                    Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.JumpBall,
                Rulesets.Models.Actions.TurnoverSubtype.Sec10BackCourt => Match.ActionLogging.ActionViewModels.Turnover
                    .TurnoverSubtype.Sec10BackCourt,
                Rulesets.Models.Actions.TurnoverSubtype.LaneViolation =>  Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype.LaneViolation,
                _ => throw new ArgumentOutOfRangeException(nameof(subtype), subtype, null)
            };
        }

        /// <summary>
        /// Reads the challenge subtypes from the rules object itself, not from a Configuration
        /// member. The hub return type spells SubType with a capital T, unlike the ruleset
        /// HeadCoachChallengeSubtype.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType[] ToHubChallengeSubtypes(
            this Rulesets.Rules.Actions.Challenges.HeadCoachChallengeRules rules,
            DataContracts.Events.GameSetup.GeneralGameInfoDtoV2 generalGameInfo)
        {
            // Resolves the list for this game, then converts each element through
            // ToHubChallengeSubtype. ToArray makes any unmapped subtype throw here.
            return rules.HeadCoachChallengeSubtypes.Get(generalGameInfo).Select(x => x.ToHubChallengeSubtype()).ToArray();
        }
        
        /// <summary>
        /// The unqualified HeadCoachChallengeSubtype parameter is the ruleset enum brought in by
        /// the usings. The return type is the hub enum, written out in full.
        /// </summary>
        public static Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType ToHubChallengeSubtype(
            this HeadCoachChallengeSubtype subtype)
        {
            // Ten challenge kinds map by name, from GameOrShotClock through BackcourtViolation.
            // Anything else, including an undefined numeric value, throws
            // ArgumentOutOfRangeException with the value that failed.
            return subtype switch
            {
                HeadCoachChallengeSubtype.GameOrShotClock =>  Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType.GameOrShotClock,
                HeadCoachChallengeSubtype.TwoPoints =>  Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType.TwoPoints,
                HeadCoachChallengeSubtype.ThreePoints=>  Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType.ThreePoints,
                HeadCoachChallengeSubtype.FreeThrowShooter=>  Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType.FreeThrowShooter,
                HeadCoachChallengeSubtype.OutOfBounds=>  Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType.OutOfBounds,
                HeadCoachChallengeSubtype.Foul=>  Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType.Foul,
                HeadCoachChallengeSubtype.GoalTendingOrBasketInterference=>  Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType.GoalTendingOrBasketInterference,
                HeadCoachChallengeSubtype.InvolvementInActOfViolence=>  Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType.InvolvementInActOfViolence,
                HeadCoachChallengeSubtype.Possession=>  Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType.Possession,
                HeadCoachChallengeSubtype.BackcourtViolation=>  Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType.BackcourtViolation,
                _ => throw new ArgumentOutOfRangeException(nameof(subtype), subtype, null)
            };
        }
    }
}
