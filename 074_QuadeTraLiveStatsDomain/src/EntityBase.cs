using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Domain;

/// <summary>
/// Entities compare by Id alone: the only equality component yielded to Equatable is the Id, and
/// the override is sealed.
/// </summary>
public abstract class EntityBase<TId> : Equatable, IIdentifiable<TId>
{
    public TId Id { get; protected set; }

    protected EntityBase(TId id)
    {
        Id = id;
    }

    protected sealed override IEnumerable<object> GetEqualityComponents()
    {
        yield return Id;
    }
}
