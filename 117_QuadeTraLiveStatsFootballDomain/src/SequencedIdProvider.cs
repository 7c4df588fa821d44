/*
 * Hands out increasing integer ids: MoveNext pre-increments Current, so from the default start of
 * 0 the first id is 1. UpdateIfGreater only ever raises Current.
 */
namespace QuadeTra.LiveStats.Football.Domain;

public class SequencedIdProvider
{
    public SequencedIdProvider()
        : this(0)
    {
    }

    public SequencedIdProvider(int start)
    {
        Current = start;
    }

    public int Current { get; private set; }

    public int MoveNext()
    {
        return ++Current;
    }

    public void UpdateIfGreater(int id)
    {
        if (id > Current)
        {
            Current = id;
        }
    }
}
