/*
 * The single foul category held on the attributes; Unknown is the zero default value.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Fouls
{
    public enum FoulType
    {
        Unknown,
        Personal,
        Technical,
        Unsportsmanlike,
        Disqualifying,
        Intentional,
        ThrowIn,
    }
}
