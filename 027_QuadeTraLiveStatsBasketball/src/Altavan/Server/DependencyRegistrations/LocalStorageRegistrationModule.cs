namespace QuadeTra.LiveStats.Basketball.Altavan.Server.DependencyRegistrations
{
    using System;
    using Autofac;
    using Configuration;
    using Eula;
    using Infrastructure.DependencyRegistrations;
    using LocalStorage.ApplicationSettings;
    using Properties;

    public class LocalStorageRegistrationModule : LocalStorageRegistrationModuleBase
    {
        public LocalStorageRegistrationModule(EnvironmentConfiguration configuration) : base(configuration)
        {
        }


        /// <summary>
        /// The EULA service gets its URLs from the environment configuration and the bundled
        /// ALTAVAN licence text as its resource.
        /// </summary>
        protected override Eula CreateEulaService(IComponentContext context) =>
            new Eula(
                Configuration.EulaHashUrl,
                Configuration.EulaContentUrl,
                context.Resolve<IApplicationSettingsRepository>(),
                Resources.ALTAVANEula,
                () => { Environment.Exit(exitCode: 1); }
            );
    }
}
