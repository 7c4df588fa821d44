/*
 * Gives one head-coach challenge configuration to every game type. It is built in the constructor
 * from the arguments 0 and false, and Men, Women and Wheelchair each return that same Default
 * object.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.Configurations
{
    public class FixtureHeadCoachChallengeConfiguration
        : IGameSpecificConfiguration<HeadCoachChallengeConfiguration>
    {
        public HeadCoachChallengeConfiguration Default { get; }
        public HeadCoachChallengeConfiguration Men => Default;
        public HeadCoachChallengeConfiguration Women => Default;
        public HeadCoachChallengeConfiguration Wheelchair => Default;

        public FixtureHeadCoachChallengeConfiguration()
        {
            this.Default = new HeadCoachChallengeConfiguration(0, false);
        }
    }
}
