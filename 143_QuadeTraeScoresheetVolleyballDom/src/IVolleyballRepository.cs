using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Point;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain;

/// <summary>
/// This interface represents a specialised repository. 
/// Typically you will extend this interface with a prefilled FixtureId which adds a 
/// layer of security as well as convenient usage for the programmer.
/// </summary>
public interface IVolleyballRepository : IAggregateRepository<VolleyballAggregateRoot, Guid>
{
    /// <summary>
    /// Use GetOrDefault when the aggregate may be absent; callers of Get do not check for null.
    /// </summary>
    TAggregateRoot Get<TAggregateRoot>(string fixtureId, Guid aggregateId)
        where TAggregateRoot : class, IVolleyballAggregateRoot;
    
    /// <summary>
    /// Gets all actions which have a rallyId that matches <paramref name="rallyId"/>.
    /// </summary>
    IVolleyballAggregateRoot[] GetRallyActions(string fixtureId, Guid rallyId);
    
    /// <summary>
    /// Gets a point which has a rallyId of <paramref name="rallyId"/>. Note that a rally
    /// can only be related to one point. 
    /// </summary>
    Point GetPointByRallyId(string fixtureId, Guid rallyId);

    /// <summary>
    /// Gets a point for a given fixtureId and ActionId to which the point belongs to.
    /// </summary>
    Point GetPointCreatedByActionId(string fixtureId, Guid createdByActionId);

    /// <summary>
    /// Gets all points for a given fixtureid with the rally action id null.
    /// </summary>
    IEnumerable<Point> GetUnconfirmedPoints(string fixtureId);
    
    /// <summary>
    /// Returns null when nothing is found; callers such as the delete handler check for it.
    /// </summary>
    TAggregateRoot GetOrDefault<TAggregateRoot>(string fixtureId, Guid aggregateId)
        where TAggregateRoot : class, IVolleyballAggregateRoot;
    
    TAggregateRoot GetStaticAggregate<TAggregateRoot>(string fixtureId)
        where TAggregateRoot : class, IStaticAggregate, IVolleyballAggregateRoot;

    /// <summary>
    /// Paged read: the first skip events are passed over, then at most take are returned.
    /// </summary>
    Event[] GetEvents(string fixtureId, int skip, int take);
    
    Gameset GetLastStartedGamesetOrDefault(string fixtureId);

    Gameset GetLastGamesetOrDefault(string fixtureId);
    
    List<Gameset> GetAllEndedGamesets(string fixtureId);
    
    void Store(IVolleyballAggregateRoot aggregate);

    /// <summary>
    /// Stores several aggregates in one call, for commands that change more than one.
    /// </summary>
    void Store(params IVolleyballAggregateRoot[] aggregates);
}
