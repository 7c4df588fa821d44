/*
 * Autofac module base whose Load makes every subclass register its environment switcher first,
 * before the base module's own loading runs.
 */
using Autofac;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport;

namespace QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure.DependencyRegistrations
{
    public abstract class AppSupportRegistrationModuleBase : Module
    {
        protected abstract void RegisterEnvironmentSwitcher(ContainerBuilder builder);

        protected override void Load(ContainerBuilder builder)
        {
            RegisterEnvironmentSwitcher(builder);
            base.Load(builder);
        }
    }
}
