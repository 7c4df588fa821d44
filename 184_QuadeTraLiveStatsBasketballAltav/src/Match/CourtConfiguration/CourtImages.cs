namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.CourtConfiguration
{
    /// <summary>
    /// The court overlay pictures of the default court. No picture ships with the code, so each
    /// is empty and the client draws the court without an overlay.
    /// </summary>
    internal static class CourtImages
    {
        public static string CourtDefaultImage => string.Empty;

        public static string CourtActionAreaImage => string.Empty;

        public static string CourtZoneAdvancedImage => string.Empty;

        public static string CourtTestModeImage => string.Empty;
    }
}
