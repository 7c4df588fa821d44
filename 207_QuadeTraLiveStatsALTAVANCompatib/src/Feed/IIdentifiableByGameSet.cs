/*
 * Exposes a set number and set type for objects tied to one set.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed
{
    using DataContracts;

    public interface IIdentifiableByGameSet
    {
        int GameSet { get; }

        GameSetType GameSetType { get; }
    }
}
