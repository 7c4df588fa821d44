/*
 * Configures AutoMapper to copy a league ruleset from the game-setup event models into the shared
 * domain ruleset types, including each nested group of rules. The top-level ruleset and
 * game-action maps rename members whose source names end in "Rules", and every nested type gets
 * its own map so AutoMapper can convert the member that holds it. The maps take effect once the
 * profile is added to a mapper configuration, and their order here does not change the result.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Mappers
{
    using AutoMapper;

    using QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models;

    public class SharedAggregatorsProfile : Profile
    {
        public SharedAggregatorsProfile()
        {
            // Source and destination share type names but sit in different namespaces, so
            // destinations are fully qualified. Each ForMember pairs a destination member with its
            // source; for example, TimeoutRules fills Timeout.
            this.CreateMap<LeagueRuleset, Domain.Shared.LeagueRulesets.LeagueRuleset>()
                    .ForMember(d => d.Timeout, x => x.MapFrom(s => s.TimeoutRules))
                    .ForMember(d => d.Overtime, x => x.MapFrom(s => s.OvertimeRules))
                    .ForMember(d => d.Field, x => x.MapFrom(s => s.FieldRules))
                    .ForMember(d => d.GameAction, x => x.MapFrom(s => s.GameActionRules))
                    .ForMember(d => d.CoinToss, x => x.MapFrom(s => s.CoinTossRules))
                    .ForMember(d => d.GameSetup, x => x.MapFrom(s => s.GameSetupRules))
                    .ForMember(d => d.BettingFeatures, x => x.MapFrom(s => s.BettingFeatures));

            // These convention-only maps let AutoMapper convert the nested objects read by the
            // MapFrom calls above. Without a map for a type, mapping the member that holds it
            // fails at run time.
            this.CreateMap<TimeoutRules, Domain.Shared.LeagueRulesets.Rules.TimeoutRules>();
            this.CreateMap<GameSetupRules, Domain.Shared.LeagueRulesets.Rules.GameSetupRules>();
            this.CreateMap<CoinTossRules, Domain.Shared.LeagueRulesets.Rules.CoinTossRules>();
            this.CreateMap<FieldRules, Domain.Shared.LeagueRulesets.Rules.FieldRules>();
            this.CreateMap<OvertimeRules, Domain.Shared.LeagueRulesets.Rules.OvertimeRules>();
            // IsOvertimeEnabled lands in IsEnabled; members whose names match copy by convention.
            this.CreateMap<GameTypeOvertimeRules, Domain.Shared.LeagueRulesets.Rules.GameTypeOvertimeRules>()
                    .ForMember(d => d.IsEnabled, x => x.MapFrom(s => s.IsOvertimeEnabled));
            this.CreateMap<BettingFeatures, Domain.Shared.LeagueRulesets.Rules.BettingFeatures>();
            // Same pattern one level down: each game-action rule group is read from its
            // "Rules"-suffixed source member, and the maps below convert those groups.
            this.CreateMap<GameActionRules, Domain.Shared.LeagueRulesets.Rules.GameActionRules>()
                    .ForMember(d => d.Touchback, x => x.MapFrom(s => s.TouchbackRules))
                    .ForMember(d => d.Touchdown, x => x.MapFrom(s => s.TouchdownRules))
                    .ForMember(d => d.KickOff, x => x.MapFrom(s => s.KickOffRules))
                    .ForMember(d => d.FieldGoal, x => x.MapFrom(s => s.FieldGoalRules))
                    .ForMember(d => d.MissedFieldGoal, x => x.MapFrom(s => s.MissedFieldGoalRules))
                    .ForMember(d => d.FairCatch, x => x.MapFrom(s => s.FairCatchRules))
                    .ForMember(d => d.Safety, x => x.MapFrom(s => s.SafetyRules))
                    .ForMember(d => d.Snap, x => x.MapFrom(s => s.SnapRules))
                    .ForMember(d => d.Penalty, x => x.MapFrom(s => s.PenaltyRules));
            this.CreateMap<FieldGoalRules, Domain.Shared.LeagueRulesets.Rules.FieldGoalRules>();
            this.CreateMap<SafetyRules, Domain.Shared.LeagueRulesets.Rules.SafetyRules>();
            this.CreateMap<TouchdownRules, Domain.Shared.LeagueRulesets.Rules.TouchdownRules>();
            this.CreateMap<MissedFieldGoalRules, Domain.Shared.LeagueRulesets.Rules.MissedFieldGoalRules>();
            this.CreateMap<KickOffRules, Domain.Shared.LeagueRulesets.Rules.KickOffRules>();
            this.CreateMap<FairCatchRules, Domain.Shared.LeagueRulesets.Rules.FairCatchRules>();
            this.CreateMap<TouchbackRules, Domain.Shared.LeagueRulesets.Rules.TouchbackRules>();
            this.CreateMap<SnapRules, Domain.Shared.LeagueRulesets.Rules.SnapRules>();
            this.CreateMap<PenaltyRules, Domain.Shared.LeagueRulesets.Rules.PenaltyRules>();
            // These two target the shared penalties types rather than the ruleset rules namespace.
            this.CreateMap<PenaltyDescription, Domain.Shared.Penalties.PenaltyDescription>();
            this.CreateMap<PenaltyTeamConfig, Domain.Shared.Penalties.PenaltyTeamConfig>();
        }
    }
}
