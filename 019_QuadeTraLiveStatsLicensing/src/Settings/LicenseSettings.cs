/*
 * Settings record supplying the sport, league and application ids sent with each license request.
 */
#nullable enable
namespace QuadeTra.LiveStats.Licensing.Settings
{
    public sealed record LicenseSettings
    {
        public required int SportId { get; init; }

        public required string League { get; init; }

        public required int ApplicationId { get; init; }
    }
}
