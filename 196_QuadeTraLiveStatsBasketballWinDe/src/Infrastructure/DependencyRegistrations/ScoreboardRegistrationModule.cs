/*
 * Registers the scoreboard controller and read-model aggregator, building the controller from a
 * base URL derived from the environment configuration.
 */
namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    using System.Net;
    using Autofac;

    using QuadeTra.LiveStats.Basketball.Configuration;
    using QuadeTra.LiveStats.Basketball.Hubs.Scoreboard;
    using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;

    public class ScoreboardRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration configuration;

        public ScoreboardRegistrationModule(EnvironmentConfiguration configuration)
        {
            this.configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // SingleInstance, so the URL is computed once, on first resolve, and that one
            // controller is shared.
            builder.Register(this.CreateScoreboardController)
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<ScoreboardReadModelAggregator>()
                .AsAggregator();

            base.Load(builder);
        }

        private IScoreboardController CreateScoreboardController(IComponentContext context)
        {
            var hostName = this.configuration.IsBindingOnAnyNetworkInterfaceEnabled ? Dns.GetHostName() : "localhost";
            return new ScoreboardController($"http://{hostName}:{this.configuration.GetWebHostPort()}");
        }
    }
}
