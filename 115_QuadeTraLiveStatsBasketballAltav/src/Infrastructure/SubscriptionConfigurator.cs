/*
 * Specializes the base subscription configurator by handing it an InfrastructureCommandTranslator,
 * and adds nothing else.
 */
using QuadeTra.LiveStats.GameServer.Communication;
using QuadeTra.LiveStats.GameServer.Translators;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure
{
    internal class SubscriptionConfigurator : SubscriptionConfiguratorBase
    {
        public SubscriptionConfigurator() : base(new InfrastructureCommandTranslator()) { }
    }
}
