/*
 * Holds a default, a men's and a women's configuration; covariant in its type parameter.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration
{
    public interface IGenderSpecificConfiguration<out TConfiguration>
    {
        TConfiguration Default { get; }
        TConfiguration Men { get; }
        TConfiguration Women { get; }
    }
}
