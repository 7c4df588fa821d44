/*
 * Immutable pairing of a play-by-play message's text with its type, both set once by the
 * constructor.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay
{
    public class PlayByPlayMessage
    {
        public string Text { get; }

        public PlayByPlayMessageType Type { get; }

        public PlayByPlayMessage(string text, PlayByPlayMessageType type)
        {
            Text = text;
            Type = type;
        }
    }
}
