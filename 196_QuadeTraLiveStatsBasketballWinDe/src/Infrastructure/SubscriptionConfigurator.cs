/*
 * Subscription configurator whose base receives an InfrastructureCommandTranslator.
 */
using QuadeTra.LiveStats.GameServer.Communication;
using QuadeTra.LiveStats.GameServer.Translators;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public class SubscriptionConfigurator : SubscriptionConfiguratorBase
    {
        public SubscriptionConfigurator() : base(new InfrastructureCommandTranslator())
        {
        }
    }
}
