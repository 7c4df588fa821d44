/*
 * Four variants of one configuration; the out modifier makes it covariant in TConfiguration.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

public interface IGameSpecificConfiguration<out TConfiguration>
{
    TConfiguration Default { get; }
    TConfiguration Men { get; }
    TConfiguration Women { get; }
    TConfiguration Wheelchair { get; }
}
