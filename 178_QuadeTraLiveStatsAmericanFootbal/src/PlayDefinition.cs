/*
 * Immutable description of a single play: its type, the team, the optional down, the line of
 * scrimmage, the first-down line, the previous end, and whether it is repeated.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.Core;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators
{
    public class PlayDefinition
    {
        public PlayType PlayType { get; }
        public TeamId TeamId { get; }
        public DownNumber? DownNumber { get; }
        public YardLine LineOfScrimmage { get; }
        public YardLine FirstDownLine { get; }
        public YardLine PreviousEnd { get; }
        public bool IsRepeated { get; }

        public PlayDefinition(PlayType playType, TeamId teamId, DownNumber? downNumber, YardLine lineOfScrimmage, YardLine firstDownLine, YardLine previousEnd, bool isRepeated = false)
        {
            // Only the line of scrimmage and the previous end go through the null guard; the
            // first-down line and the down number are stored exactly as given.
            Guard.ArgumentNotNull(lineOfScrimmage, nameof(lineOfScrimmage));
            Guard.ArgumentNotNull(previousEnd, nameof(previousEnd));

            PlayType = playType;
            TeamId = teamId;
            DownNumber = downNumber;
            LineOfScrimmage = lineOfScrimmage;
            FirstDownLine = firstDownLine;
            PreviousEnd = previousEnd;
            IsRepeated = isRepeated;
        }
    }
}
