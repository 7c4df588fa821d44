/*
 * Keeps one ruleset per fixture, built from game-rules update events, and hands it to callers. The
 * constructor registers ApplyEvent with the dispatcher. Each GameRulesUpdatedEventDto replaces the
 * fixture's stored ruleset with the default ruleset overlaid by that event's rules. GetGameRuleset
 * reads the stored ruleset, or the default when none was stored, and then passes it through
 * ApplyFoulTypes. That foul-type change is applied on every read and is never stored.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets;

using Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets.Extensions;

public sealed class GameRulesetAggregator : ReadModelAggregator<GameRulesetValue>, IGameRulesetProvider
{
    private readonly IDefaultGameRulesetProvider _defaultGameRulesetProvider;
    /// <summary>
    /// Optional. When it is null, the version read in ApplyFoulTypes is null, so every ruleset is
    /// returned unchanged.
    /// </summary>
    private readonly IFoulTypesProvider _foulTypesProvider;

    public GameRulesetAggregator(
        IDefaultGameRulesetProvider defaultGameRulesetProvider,
        IEventStreamSubscriber eventStreamSubscriber,
        IFoulTypesProvider foulTypesProvider = null) : base(eventStreamSubscriber)
    {
        this._defaultGameRulesetProvider = defaultGameRulesetProvider;
        this._foulTypesProvider = foulTypesProvider;

        // ApplyEvent is registered for this one event type only.
        Dispatcher.Register<GameRulesUpdatedEventDto>(this, this.ApplyEvent);
    }

    private void ApplyEvent(GameRulesUpdatedEventDto @event)
    {
        var value = GetOrCreateAggregatedValue(@event.FixtureId);
        // The ruleset is rebuilt from the default each time, not from the previously stored one,
        // so the latest event alone decides the fixture's rules.
        value.GameRuleset = this.CreateGameRuleset(@event.GameRules);
    }

    public IGameRuleset GetGameRuleset(string fixtureId)
    {
        // GetOrCreate means reading a fixture that has had no event creates an empty value for it,
        // whose GameRuleset is null.
        var value = GetOrCreateAggregatedValue(fixtureId);

        // A fixture with no rules event gets the default ruleset. For FoulTypes2025 fixtures, each
        // call returns a newly built object.
        return ApplyFoulTypes(value.GameRuleset ?? GetDefaultGameRuleset(), fixtureId);
    }

    public IGameRuleset GetDefaultGameRuleset()
    {
        return this._defaultGameRulesetProvider.Get();
    }

    protected override GameRulesetValue CreateAggregatedValue(string fixtureId)
    {
        // GameRuleset starts null, which GetGameRuleset treats as "use the default".
        return new GameRulesetValue();
    }

    protected override void AfterRebootstrap(string fixtureId, GameRulesetValue aggregatedValue)
    {
    }

    /// <summary>
    /// Delegates to ApplyRules, which returns the default instance itself when gameRules is null.
    /// </summary>
    private IGameRuleset CreateGameRuleset(GameRulesInfoDto gameRules)
    {
        return this.GetDefaultGameRuleset().ApplyRules(gameRules);
    }

    /// <summary>
    /// Only fixtures reported as FoulTypes2025 get the legacy foul categories; any other answer,
    /// including null, keeps the ruleset as it is.
    /// </summary>
    private IGameRuleset ApplyFoulTypes(IGameRuleset ruleset, string fixtureId)
    {
        var foulTypesVersion = this._foulTypesProvider?.GetFoulTypes(fixtureId);
        // Comparing the nullable result with != sends both null and every other version to the
        // unchanged path.
        if (foulTypesVersion != FoulTypesVersion.FoulTypes2025)
        {
            return ruleset;
        }

        // Only the listed foul fields change; every other Foul and Configuration field keeps its
        // value through with. TechnicalFouls becomes empty arrays for both variants. Coach and
        // bench fouls use the same legacy list for wheelchair and non-wheelchair games.
        var foulRules = ruleset.Foul with
        {
            CompensationFoulTypesNotRequiringFoulOn = Rule<FoulSubtype[]>.Default(LegacyFoulTypes.CompensationFoulTypesNotRequiringFoulOn),
            CompensationFoulTypesRequiringFoulOn = Rule<FoulSubtype[]>.Default(LegacyFoulTypes.CompensationFoulTypesRequiringFoulOn),
            FoulsWhichAreCompensationIfNoFreeThrows = Rule<FoulSubtype[]>.Default(LegacyFoulTypes.FoulsWhichAreCompensationIfNoFreeThrows),
            Configuration = ruleset.Foul.Configuration with
            {
                PersonalFouls = new Rule<FoulSubtype[][]> { Value = LegacyFoulTypes.PersonalFouls, Wheelchair = LegacyFoulTypes.WheelchairPersonalFouls },
                TechnicalFouls = new Rule<FoulSubtype[][]> { Value = [], Wheelchair = [] },
                CompensationFouls = new Rule<FoulSubtype[][]> { Value = LegacyFoulTypes.CompensationFouls, Wheelchair = LegacyFoulTypes.WheelchairCompensationFouls },
                CoachTechnicalFouls = new Rule<FoulSubtype[][]> { Value = LegacyFoulTypes.CoachTechnicalFouls, Wheelchair = LegacyFoulTypes.CoachTechnicalFouls },
                BenchTechnicalFouls = new Rule<FoulSubtype[][]> { Value = LegacyFoulTypes.BenchTechnicalFouls, Wheelchair = LegacyFoulTypes.BenchTechnicalFouls },
                CompensationCoachFouls = new Rule<FoulSubtype[]> { Value = LegacyFoulTypes.CompensationCoachFouls, Wheelchair = LegacyFoulTypes.CompensationCoachFouls },
                CompensationBenchFouls = new Rule<FoulSubtype[]> { Value = LegacyFoulTypes.CompensationBenchFouls, Wheelchair = LegacyFoulTypes.CompensationBenchFouls },
                PregameFouls = Rule<FoulSubtype[][]>.Default(LegacyFoulTypes.PregameFouls),
                PeriodPendingFouls = Rule<FoulSubtype[][]>.Default(LegacyFoulTypes.PeriodPendingFouls),
            }
        };

        // Only Foul differs from the input; every other section is the same object as in the
        // ruleset passed in.
        var result = new GameRuleset
        {
            HeadCoachChallenge = ruleset.HeadCoachChallenge,
            Foul = foulRules,
            FightingFoul = ruleset.FightingFoul,
            Setup = ruleset.Setup,
            Shot = ruleset.Shot,
            Game = ruleset.Game,
            FreeThrow = ruleset.FreeThrow,
            Timeout = ruleset.Timeout,
            Turnover = ruleset.Turnover,
            Report = ruleset.Report,
            Scoreboard = ruleset.Scoreboard,
            Flag = ruleset.Flag
        };

        return result;
    }
}
