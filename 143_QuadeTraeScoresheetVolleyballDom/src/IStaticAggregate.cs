namespace QuadeTra.eScoresheet.Volleyball.Domain;

/// <summary>
/// Marks an aggregate that exists once per fixture, loaded by type through GetStaticAggregate
/// rather than by id.
/// </summary>
public interface IStaticAggregate
{
}
