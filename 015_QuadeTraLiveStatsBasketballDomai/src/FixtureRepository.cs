/*
 * Supplies the base repository with the two hooks it needs to rebuild a Fixture. CreateAggregate
 * builds an empty Fixture bound to a game ruleset and the event backwards resolver. GetEvents
 * loads the stored events for the fixture id. The ruleset comes from an IGameRulesetProvider,
 * which is either injected directly or made by wrapping an IDefaultGameRulesetProvider in the
 * nested adapter.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain;

public sealed class FixtureRepository : AggregateRepository<Fixture, string>
{
    private readonly IGameRulesetProvider _defaultGameRulesetProvider;
    private readonly IEventBackwardsResolver _eventBackwardsResolver;

    public FixtureRepository(IEventStore eventStore, IGameRulesetProvider defaultGameRulesetProvider, IEventBackwardsResolver eventBackwardsResolver)
        : base(eventStore)
    {
        _defaultGameRulesetProvider = defaultGameRulesetProvider;
        _eventBackwardsResolver = eventBackwardsResolver;
    }

    /// <summary>
    /// Works like the main constructor, except that every fixture gets the one default ruleset
    /// whatever its id.
    /// </summary>
    public FixtureRepository(IEventStore eventStore, IDefaultGameRulesetProvider defaultGameRulesetProvider, IEventBackwardsResolver eventBackwardsResolver)
        : this(eventStore, new DefaultGameRulesetAdapter(defaultGameRulesetProvider), eventBackwardsResolver)
    {
    }

    protected override Fixture CreateAggregate(string fixtureId, string aggregateId)
    {
        return new Fixture(fixtureId, _defaultGameRulesetProvider.GetGameRuleset(fixtureId), _eventBackwardsResolver);
    }
    
    protected override System.Collections.Generic.IEnumerable<Event<string>> GetEvents(string fixtureId, string aggregateId)
    {
        // Events are looked up by fixture id alone. Cast fails with InvalidCastException at the
        // first loaded element that is not an Event<string>.
        return EventStore.Load(fixtureId).Cast<Event<string>>();
    }

    private sealed class DefaultGameRulesetAdapter : IGameRulesetProvider
    {
        private readonly IDefaultGameRulesetProvider _defaultGameRulesetProvider;

        public DefaultGameRulesetAdapter(IDefaultGameRulesetProvider defaultGameRulesetProvider)
        {
            _defaultGameRulesetProvider = defaultGameRulesetProvider;
        }

        /// <summary>
        /// Ignores fixtureId, so every fixture shares the same default ruleset.
        /// </summary>
        public IGameRuleset GetGameRuleset(string fixtureId)
        {
            return GetDefaultGameRuleset();
        }

        public IGameRuleset GetDefaultGameRuleset()
        {
            return _defaultGameRulesetProvider.Get();
        }
    }
}
