/*
 * Immutable pairing of a playing role with a display name; both are set once in the constructor.
 */
namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Formations
{
    public sealed class PlayingPosition
    {
        public PlayingRole Role { get; }
        public string Name { get; }

        public PlayingPosition(PlayingRole role, string name)
        {
            Role = role;
            Name = name;
        }
    }
}
