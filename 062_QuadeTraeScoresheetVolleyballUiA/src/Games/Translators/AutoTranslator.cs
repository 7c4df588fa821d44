/*
 * Converts between the volleyball domain, action-log aggregator, live-stats and UI model types
 * through one AutoMapper configuration, and exposes that conversion through Translate extension
 * methods. The static Config registers the type pairs, most of them two-way through ReverseMap,
 * with hand-written member rules where names or shapes differ. Mapper is created from Config, and
 * each Translate method maps through it. Converters inside the configuration call Translate
 * themselves, so nested values follow the same rules. The action-log overloads map each action and
 * then append flags from the entry with the same Id in a caller-supplied list of UI actions.
 */
using AutoMapper;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore.Models;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Hubs.Game.Models;
using QuadeTra.LiveStats.RemoteStorage.Models;
using GameSetup = QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using Scoreboard = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models.Scoreboard;
using DomainVb = QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using System;
using System.Collections.Generic;
using System.Linq;
using DomainVolleyball = QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using VolleyballConfiguration = QuadeTra.eScoresheet.Volleyball.Configuration;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Translators
{
    /// <summary>
    /// Static holder of the shared mapping rules. Config and Mapper are built once, by static
    /// initialization, before the first use of any member.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class AutoTranslator
    {
        /// <summary>
        /// A type pair must be registered here before it can be mapped, because AutoMapper throws
        /// at map time for a pair it does not know. The lambdas below that call Translate run only
        /// during a later Map call, and by then Mapper has been assigned.
        /// </summary>
        internal static readonly MapperConfiguration Config = new(cfg =>
        {
            // Id pair, usable in both directions and matched by member names.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.Id, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Id>()
                .ReverseMap();

            // Base action map. IncludeAllDerived makes the derived action maps below inherit these
            // rules, and lets a source typed as the base map to the derived UI action that matches
            // its runtime type. CourtState is mapped only when the source has one, so a null court
            // state leaves the destination's own value in place. Flags is not copied. Instead,
            // once the members are set, the source's IsUserFlagged value is passed to the
            // destination's TryUpdateFlag together with the User flag kind.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.GameAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.GameAction>()
                .ForMember(x => x.CourtState, opt => opt.PreCondition(c => c.CourtState != null))
                .ForMember(x => x.Flags, opt => opt.Ignore())
                .AfterMap((src, dest) => dest.TryUpdateFlag(src.IsUserFlagged,
                    QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.FlagType.User))
                .IncludeAllDerived();

            // Derived action pairs are mapped member by member by name. They take the base map's
            // CourtState, Flags and AfterMap rules, and none of them has a reverse map.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.CoinTossAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.CoinTossAction>();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.LineupAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.LineupAction>();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.StartGamesetAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.StartGamesetAction>();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.EndGamesetAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.EndGamesetAction>();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.EndMatchAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.EndMatchAction>();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.SubstitutionAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.SubstitutionAction>();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.SanctionAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.SanctionAction>();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.TimeoutAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.TimeoutAction>();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.ProtestAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.ProtestAction>();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.MedicalAssistanceAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.MedicalAssistanceAction>();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.MedicalTimeoutAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.MedicalTimeoutAction>();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.RecoveryInterruptionAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.RecoveryInterruptionAction>();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.ChallengeAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.ChallengeAction>();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.CourtSwitchAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.CourtSwitchAction>();

            // Rally fields are flattened out of the nested Serve and Point objects. Because of the
            // null-conditional reads, a missing part gives null members rather than an exception.
            // For example, a rally with no Serve but with a Point gets null ServerId and
            // ServerPosition, while WinnerTeamId, PointAwardedToTeamId, PointModifiedByActionType
            // and IsPointReversed come from Point.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.RallyAction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.RallyAction>()
                .ForMember(d => d.ServerId, m => m.MapFrom((source, _) => source.Serve?.ServerId))
                .ForMember(d => d.ServerPosition, m => m.MapFrom((source, _) => source.Serve?.ServerPosition))
                .ForMember(d => d.WinnerTeamId, m => m.MapFrom((source, _) => source.Point?.WinnerTeamId))
                .ForMember(d => d.PointModifiedByActionType, m => m.MapFrom((source, _) => source.Point?.ModifiedByActionType))
                .ForMember(d => d.PointAwardedToTeamId, m => m.MapFrom((source, _) => source.Point?.AwardedTo))
                .ForMember(d => d.IsPointReversed, m => m.MapFrom((source, _) => source.Point?.IsReversed));

            // Game details map in both directions by matching member names.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.GameDetails, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.GameDetails>()
                .ReverseMap();

            // League is excluded from the forward map, so this pair never fills the UI ruleset's
            // League from the domain ruleset.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.Ruleset, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.Ruleset>()
                .ForMember(x => x.League, opt => opt.Ignore())
                .ReverseMap();

            // Rule-group pairs, each two-way. AutoMapper uses a registered pair wherever a mapped
            // member has one of these types.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.PlayerRuleset, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.PlayerRuleset>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.PointRuleset, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.PointRuleset>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.SanctionRuleset, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.SanctionRuleset>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.SubstitutionRuleset, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.SubstitutionRuleset>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.Timeout.ManualTimeoutRuleset, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.Timeout.ManualTimeoutRuleset>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.Timeout.PeriodicTimeoutRuleset, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.Timeout.PeriodicTimeoutRuleset>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.ChallengeRuleset, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.ChallengeRuleset>()
                .ReverseMap();

            // Roster, staff and court-position pairs, all two-way and matched by name.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.Player, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Player>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.Staff, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Staff>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.PlayerCourtPosition, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.PlayerCourtPosition>()
                .ReverseMap();

            // Ended-set results. The Scoreboard map below depends on this pair when it translates
            // EndedGamesets.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models.GamesetScoreResult, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.GamesetScoreResult>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution.SubstitutionItem, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.SubstitutionItem>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.TeamSanction, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.TeamSanction>()
                .ReverseMap();

            // Current scores are lifted out of the nested Score object. CurrentWinner passes
            // Score.GetWinner through Translate into a nullable TeamId. EndedGamesets is
            // translated to a list and then turned into an array. CurrentGamesetNumber and
            // CurrentGamesetState are not set by this map and keep whatever the destination holds.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models.Scoreboard, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Scoreboard>()
                .ForMember(x => x.CurrentTeamOneScore, opt => opt.MapFrom(s => s.Score.TeamOneScore))
                .ForMember(x => x.CurrentTeamTwoScore, opt => opt.MapFrom(s => s.Score.TeamTwoScore))
                .ForMember(x => x.CurrentWinner, opt => opt.MapFrom(s => Translate<TeamId?>(s.Score.GetWinner())))
                .ForMember(x => x.EndedGamesets, opt => opt.MapFrom(s => Translate<List<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.GamesetScoreResult>>(s.EndedGamesets).ToArray()))
                .ForMember(x => x.CurrentGamesetNumber, opt => opt.Ignore())
                .ForMember(x => x.CurrentGamesetState, opt => opt.Ignore())
                .ReverseMap();

            // The domain GameState maps to the UI GameState here. It is also paired with the
            // domain GamesetState a few pairs below.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameState, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.GameState>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.StaffType, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.StaffType>()
                .ReverseMap();

            // Domain-to-domain pair: a GameState can become a GamesetState and back. The UI
            // GamesetState has its own pair with the domain GamesetState.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameState, QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Gameset.GamesetState>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.Official, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Official>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.GameNote, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.GameNote>()
                .ReverseMap();

            // The domain signature container is exposed to the UI under the name Signature.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers.SignatureContainer, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.Signature>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameFeatures, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.GameFeatures>()
                .ReverseMap();

            // Links the live-stats hub GameKind and the live-stats model GameKind in both
            // directions.
            cfg.CreateMap<QuadeTra.LiveStats.Hubs.Game.Models.GameKind, QuadeTra.LiveStats.Models.GameKind>()
                .ReverseMap();

            // The unqualified TeamId is the same type used for CurrentWinner, for ServingTeam, and
            // by the team Translate overload. This pair links it to the domain TeamId in both
            // directions.
            cfg.CreateMap<TeamId, QuadeTra.eScoresheet.Volleyball.Domain.Shared.TeamId>()
                .ReverseMap();

            // From here on, most pairs are written UI type first. With ReverseMap, the written
            // direction does not limit use.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.TeamAdvantage, QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.TeamAdvantage>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.CoinTossOption, QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss.CoinTossOption>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.CoinTossType, QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss.CoinTossType>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.GamesetState, QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Gameset.GamesetState>()
                .ReverseMap();

            // Sanction, protest, interruption, reliability, official and gender pairs, all
            // two-way.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.SanctionType, QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction.SanctionType>()
               .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.SanctionOutcome, QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction.SanctionOutcome>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.ProtestOutcome, QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest.ProtestOutcome>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.SanctionFor, QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction.SanctionFor>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.InterruptionType, QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.InterruptionType>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.ScoreReliabilityType, QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.ScoreReliabilityType>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.OfficialType, QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.OfficialType>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Gender, QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.Gender>()
                .ReverseMap();

            // Timeout, signature and discipline pairs, written domain type first and reversible.
            cfg.CreateMap<DomainVb.GameActions.Timeout.TimeoutType, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.TimeoutType>()
                .ReverseMap();

            cfg.CreateMap<DomainVb.GameActions.Timeout.TimeoutSubtype, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.TimeoutSubtype>()
                .ReverseMap();

            cfg.CreateMap<DomainVb.GameActions.Signature.SignatureType, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.SignatureType>()
                .ReverseMap();

            cfg.CreateMap<DomainVolleyball.Common.Ruleset.VolleyballDiscipline, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.VolleyballDiscipline>()
                .ReverseMap();

            // The UI league maps both to the domain league and to the configuration League, and
            // each of these pairs works in both directions.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.VolleyballLeague, QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.VolleyballLeague>()
                .ReverseMap();
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.VolleyballLeague, VolleyballConfiguration.League>()
                .ReverseMap();
            // Team-player pair, two-way.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.TeamPlayer, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.TeamPlayer>()
                .ReverseMap();

            // Score is built through its two-argument constructor from the two team scores.
            // ConvertUsing replaces member-by-member mapping, and no reverse map exists for this
            // pair.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models.Score, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.Score>().ConvertUsing(x => new QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.Score(x.TeamOneScore, x.TeamTwoScore));

            // Playing position, end-of and action-type pairs. The unqualified ActionType comes
            // from an imported namespace.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.PlayingPosition, QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.PlayingPosition>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.EndOf, QuadeTra.eScoresheet.Volleyball.Domain.Shared.EndOf>()
                .ReverseMap();

            cfg.CreateMap<ActionType, QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.ActionType>()
                .ReverseMap();

            // Ending-reason, challenge and medical pairs, all two-way.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ReasonOfEnding, DomainVb.ReasonOfEnding>()
                .ReverseMap();

            cfg.CreateMap<DomainVb.GameActions.Challenge.ChallengeCaller, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.ChallengeCaller>()
                .ReverseMap();

            cfg.CreateMap<DomainVb.GameActions.Challenge.ChallengeReason, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.ChallengeReason>()
                .ReverseMap();

            cfg.CreateMap<DomainVb.GameActions.Challenge.ChallengeOutcome, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.ChallengeOutcome>()
                .ReverseMap();

            cfg.CreateMap<DomainVb.GameActions.Challenge.ChallengePointOutcome, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.ChallengePointOutcome>()
                .ReverseMap();

            cfg.CreateMap<DomainVb.GameActions.MedicalAssistance.MedicalAssistanceType, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.MedicalAssistanceType>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance.RecoveryInterruptionOutcome, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.RecoveryInterruptionOutcome>()
                .ReverseMap();

            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance.RecoveryInterruptionReason, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.RecoveryInterruptionReason>()
                .ReverseMap();

            // TeamDetails holds records as four flat counts, while the UI Team holds them as two
            // TeamRecord objects, so this map builds each record from its counts. For example,
            // OverallWins 12 and OverallLosses 3 become OverallRecord with Wins 12 and Losses 3.
            // TeamId and Players are not mapped. The Translate overload that takes a TeamId sets
            // TeamId after mapping.
            cfg.CreateMap<DomainVolleyball.GameSetup.TeamDetails, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Team>()
                .ForMember(x => x.Id, opt => opt.MapFrom(s => s.Id))
                .ForMember(x => x.OverallRecord, opt => opt.MapFrom(s => new QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.TeamRecord { Losses = s.OverallLosses, Wins = s.OverallWins }))
                .ForMember(x => x.ConferenceRecord, opt => opt.MapFrom(s => new QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.TeamRecord { Losses = s.ConferenceLosses, Wins = s.ConferenceWins }))
                .ForMember(x => x.TeamId, opt => opt.Ignore())
                .ForMember(x => x.Players, opt => opt.Ignore());

            // Opposite direction of the previous map, declared as its own map so that each record
            // splits back into its two counts.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Team, DomainVolleyball.GameSetup.TeamDetails>()
                .ForMember(x => x.Id, opt => opt.MapFrom(s => s.Id))
                .ForMember(x => x.OverallLosses, opt => opt.MapFrom(s => s.OverallRecord.Losses))
                .ForMember(x => x.OverallWins, opt => opt.MapFrom(s => s.OverallRecord.Wins))
                .ForMember(x => x.ConferenceLosses, opt => opt.MapFrom(s => s.ConferenceRecord.Losses))
                .ForMember(x => x.ConferenceWins, opt => opt.MapFrom(s => s.ConferenceRecord.Wins));

            // Court state is built by hand. Each key/value pair in a team's player collection
            // becomes a court position holding that player. IsServing is true only where the key
            // equals that team's serving position. For example, TeamOnePlayers {1: A, 2: B} with
            // TeamOneServingPosition 1 makes A serving and B not. The serving team is translated
            // as a nullable TeamId and the left-side team as a plain one. No reverse map exists
            // for this pair.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models.CourtState, QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.CourtState>().ConvertUsing(x => new QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.CourtState
            {
                ServingTeam = Translate<TeamId?>(x.ServingTeamId),
                TeamOneState = new QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.TeamState
                {
                    TeamId = TeamId.TeamOne,
                    PlayersOnCourt = x.TeamOnePlayers.Select(y => new QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.PlayerCourtPosition { Position = y.Key, PlayerId = y.Value, IsServing = x.TeamOneServingPosition == y.Key }).ToArray()
                },
                TeamTwoState = new QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.TeamState
                {
                    TeamId = TeamId.TeamTwo,
                    PlayersOnCourt = x.TeamTwoPlayers.Select(y => new QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.PlayerCourtPosition { Position = y.Key, PlayerId = y.Value, IsServing = x.TeamTwoServingPosition == y.Key }).ToArray()
                },
                TeamOnLeft = Translate<TeamId>(x.TeamOnLeft)
            });

            // Fixture metadata pair, one-way.
            cfg.CreateMap<QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Models.FixtureMetadata, QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore.Models.FixtureMetadata>();
            // The remote fixture status is copied member by member into the UI status under new
            // names. Metadata is not filled by this map and keeps the destination's value.
            cfg.CreateMap<FixtureStatus, QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore.Models.RemoteGameStatus>()
                                              .ForMember(x => x.FixtureId, opt => opt.MapFrom(s => s.FixtureId))
                                              .ForMember(x => x.IsGameFinalized, opt => opt.MapFrom(s => s.IsFinalized))
                                              .ForMember(x => x.GameExists, opt => opt.MapFrom(s => s.Exists))
                                              .ForMember(x => x.IsGameInProgress, opt => opt.MapFrom(s => s.IsInProgress))
                                              .ForMember(x => x.IsGameLocked, opt => opt.MapFrom(s => s.IsLocked))
                                              .ForMember(x => x.IsGameLockedByThisMachine, opt => opt.MapFrom(s => s.IsLockedByThisMachine))
                                              .ForMember(x => x.Metadata, opt => opt.Ignore());

        });

        /// <summary>
        /// Mapper must be declared after Config, because static initializers run in textual order.
        /// If it were declared first, Config would still be null here and type initialization would
        /// fail.
        /// </summary>
        private static readonly IMapper Mapper = Config.CreateMapper();

        /// <summary>
        /// Maps any object to T through the shared Mapper. AutoMapper picks the pair from the
        /// source's runtime type, so a derived action passed in as object still uses its derived
        /// map.
        /// </summary>
        public static T Translate<T>(this object source)
        {
            return Mapper.Map<T>(source);
        }

        /// <summary>
        /// Maps the team details and then assigns TeamId, which the TeamDetails map leaves unset.
        /// Players is left unmapped here as well.
        /// </summary>
        public static QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Team Translate(this GameSetup.TeamDetails source, TeamId teamId)
        {
            var team = Mapper.Map<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup.Team>(source);
            team.TeamId = teamId;
            return team;
        }

        /// <summary>
        /// Maps one action, then looks for the entry in updatedGameActions with the same Id and
        /// appends that entry's flags. They come after any flag that the base map's AfterMap has
        /// already set. SingleOrDefault throws if two entries share the Id, and a null list also
        /// throws. With no match, the mapped action is returned unchanged.
        /// </summary>
        public static QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.GameAction Translate(this QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.GameAction action, List<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.GameAction> updatedGameActions)
        {
            var retVal = Mapper.Map<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.GameAction>(action);
            var updatedGameActionData = updatedGameActions.SingleOrDefault(x => x.Id == action.Id);
            if (updatedGameActionData != null)
            {
                retVal.Flags.AddRange(updatedGameActionData.Flags);
            }
            return retVal;
        }
        /// <summary>
        /// Behaves like the previous overload, for an action seen only through IGameAction. The Id
        /// is read by casting to IIdentifiable&lt;Guid&gt;, so an action that does not implement
        /// that interface throws InvalidCastException.
        /// </summary>
        public static QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.GameAction Translate(this IGameAction action, List<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.GameAction> updatedGameActions)
        {
            var retVal = Mapper.Map<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.GameAction>(action);
            var updatedGameActionData = updatedGameActions.SingleOrDefault(x => x.Id == ((IIdentifiable<Guid>)action).Id);
            if (updatedGameActionData != null)
            {
                retVal.Flags.AddRange(updatedGameActionData.Flags);
            }
            return retVal;
        }
        /// <summary>
        /// Maps a keyed list of actions in enumeration order, then merges flags for each action as
        /// the single-action overloads do. Each lookup scans updatedGameActions once, so the work
        /// grows with the product of both counts. For example, three actions and one updated entry
        /// whose Id matches the second give three UI actions, and only the second gains extra
        /// flags.
        /// </summary>
        public static List<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.GameAction> Translate(this KeyedList<Guid, QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.GameAction> actions, List<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.GameAction> updatedGameActions)
        {
            // The cast selects the KeyedList's GameAction enumeration. The generic Translate
            // serves as the selector, so each action is mapped by its runtime type.
            var retVal = ((IEnumerable<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.GameAction>)actions).Select(Translate<QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.GameAction>).ToList();

            // Flags are merged only after the whole list has been mapped. Matching uses each
            // mapped action's Id, and a duplicate Id in updatedGameActions makes SingleOrDefault
            // throw.
            retVal.ForEach(action =>
            {
                var updatedGameActionData = updatedGameActions.SingleOrDefault(x => x.Id == action.Id);

                if (updatedGameActionData != null)
                {
                    action.Flags.AddRange(updatedGameActionData.Flags);
                }
            });

            return retVal;
        }
    }
}
