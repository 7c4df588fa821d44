/*
 * Sets up the base subscription configuration with an InfrastructureCommandTranslator and adds
 * nothing else.
 */
using QuadeTra.LiveStats.GameServer.Communication;
using QuadeTra.LiveStats.GameServer.Translators;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public class SubscriptionConfigurator : SubscriptionConfiguratorBase
    {
        public SubscriptionConfigurator()
            : base(new InfrastructureCommandTranslator())
        {
        }
    }
}
