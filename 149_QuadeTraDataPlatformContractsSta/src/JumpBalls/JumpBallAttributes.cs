/*
 * Jump ball payload holding only optional shot clock and wall clock readings beside IsCompleted.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.JumpBalls
{
    public sealed class JumpBallAttributes : AttributesBase
    {
        public TimeSpan? ShotClock { get; set; }
        public DateTime? WallClock { get; set; }
    }
}
