/*
 * Exposes a key of type TKey that identifies the implementing object.
 */
namespace QuadeTra.LiveStats.Core
{
    public interface IIdentifiable<TKey>
    {
        TKey Id { get; }
    }
}
