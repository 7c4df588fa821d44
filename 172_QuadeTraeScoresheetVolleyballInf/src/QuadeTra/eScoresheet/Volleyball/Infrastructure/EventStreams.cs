/*
 * Holds the two stream name constants, one for the UI and one for the live stream, as shared
 * strings.
 */
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure
{
    [ExcludeFromCodeCoverage]
    public static class EventStreams
    {
        public const string Ui = "UI";
        public const string LiveStream = "LiveStream";
    }
}
