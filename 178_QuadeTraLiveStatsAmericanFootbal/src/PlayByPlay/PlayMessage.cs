/*
 * An immutable text fragment combined with +, where each fragment carries how it joins onto
 * earlier text and whether it replaces that text.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay
{
    public readonly struct PlayMessage
    {
        public string Message { get; }

        private readonly bool overrides;
        private readonly string separator;

        public PlayMessage(string message, bool overrides = false, string separator = " ")
        {
            this.overrides = overrides;
            this.separator = separator;
            Message = message;
        }

        public static PlayMessage Empty => new PlayMessage(string.Empty, false, string.Empty);

        public static PlayMessage operator +(PlayMessage a, PlayMessage b)
        {
            if (b.overrides)
            {
                return b;
            }

            if (string.IsNullOrWhiteSpace(a.Message))
            {
                return b;
            }

            // For example, "A" plus a fragment "B" with separator ", " gives "A, B", and adding
            // Empty gives "A". The result has the default space separator and no override.
            return new PlayMessage(string.Join(b.separator, a.Message, b.Message).Trim());
        }
    }
}
