/*
 * Lets a message type return a copy of itself as T.
 */
namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
    public interface IMessage<T>
    {
        T Copy();
    }
}
