/*
 * Fixes the generic environment base to EnvironmentConfiguration and basketball metadata.
 * Subclasses only pass details, directory path and metadata through to the base. Obsolete-member
 * warnings (CS0618) are suppressed in this file.
 */
using QuadeTra.LiveStats.Configuration.Environments;

#pragma warning disable 618

namespace QuadeTra.LiveStats.Basketball.Configuration
{
    public abstract class LiveStatsEnvironment : LiveStatsEnvironment<EnvironmentConfiguration, IBasketballApplicationMetadata>
    {
        protected LiveStatsEnvironment(EnvironmentDetails details, string directoryPath, IBasketballApplicationMetadata basketballApplicationMetadata)
            : base(details, directoryPath, basketballApplicationMetadata)
        {
        }
    }
}
