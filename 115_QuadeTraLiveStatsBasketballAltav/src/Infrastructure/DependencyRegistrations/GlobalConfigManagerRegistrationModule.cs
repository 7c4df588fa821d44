/*
 * Registers GlobalConfigManager as a single instance under all of its interfaces, handing it the
 * configuration directory path given to the module.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class GlobalConfigManagerRegistrationModule : Module
    {
        private readonly string configDirectoryPath;

        public GlobalConfigManagerRegistrationModule(string configDirectoryPath)
        {
            this.configDirectoryPath = configDirectoryPath;
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            // The TypedParameter supplies the path to any constructor parameter of type string, so
            // a second string parameter would get the same value.
            builder.RegisterType<GlobalConfigManager>()
                .WithParameter(new TypedParameter(typeof(string), configDirectoryPath))
                .AsImplementedInterfaces()
                .SingleInstance();
            base.Load(builder);
        }
    }
}
