/*
 * Runs a console server. The factory builds the bootstrapper with this object as its environment
 * switcher. The bootstrapper starts with a startup model that carries the web host port when the
 * command-line port parses as an integer. The process then waits for a console line. Switching
 * environment disposes the bootstrapper and exits the process with code 0, whatever type is
 * requested.
 */
using System;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.DesktopBase.AspNet.Server
{
    public abstract class ApplicationBase<TEnvironment, TEnvironmentConfiguration, TApplicationMetadata, TStartupModel>
        : ILiveStatsEnvironmentSwitcher
        where TEnvironment : LiveStatsEnvironment<TEnvironmentConfiguration, TApplicationMetadata>
        where TEnvironmentConfiguration : EnvironmentConfigurationBase, new()
        where TApplicationMetadata : IApplicationMetadata
        where TStartupModel : StartupModelBase
    {
        private readonly CommandLineOptionsBase<TStartupModel> commandLineOptions;
        private ServerBootstrapperBase<TEnvironment, TEnvironmentConfiguration, TApplicationMetadata, TStartupModel> bootstrapper;

        protected ApplicationBase(CommandLineOptionsBase<TStartupModel> commandLineOptions)
        {
            this.commandLineOptions = commandLineOptions;
        }

        public void Run(
            IBootstrapperFactory<TEnvironment, TEnvironmentConfiguration, TApplicationMetadata, TStartupModel> bootstrapperFactory
            , TApplicationMetadata applicationMetadata
        )
        {
            // Passing this object as the switcher is what lets SwitchEnvironment be reached from
            // inside the container.
            bootstrapper = bootstrapperFactory.Create(applicationMetadata, commandLineOptions, this);
            var startupSucceeded = int.TryParse(commandLineOptions.WebHostPort, out var webHostPort);
            // For example, "8080" gives GetStartup(8080), while a null or "abc" port gives
            // GetStartup() with no port.
            bootstrapper.Start(startupSucceeded ? commandLineOptions.GetStartup(webHostPort) : commandLineOptions.GetStartup());
            // Blocks until a line of input or end of input arrives.
            Console.ReadLine();
        }

        public void SwitchEnvironment(EnvironmentType environmentType)
        {
            // Run must have been called first; otherwise the bootstrapper field is still null.
            bootstrapper.Dispose();
            Environment.Exit(0);
        }
    }
}
