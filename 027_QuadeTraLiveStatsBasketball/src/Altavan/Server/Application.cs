namespace QuadeTra.LiveStats.Basketball.Altavan.Server
{
    using Configuration;
    using DesktopBase.AspNet;
    using DesktopBase.AspNet.Server;
    using Infrastructure.ALTAVAN;
    using Infrastructure;
    using LiveStatsEnvironment = Infrastructure.ALTAVAN.LiveStatsEnvironment;

    /// <summary>
    /// Binds the ALTAVAN environment, its configuration, the basketball metadata and the Startup
    /// model to the shared application base.
    /// </summary>
    public class Application : ApplicationBase<LiveStatsEnvironment, EnvironmentConfiguration, IBasketballApplicationMetadata, Startup>
    {
        public Application(CommandLineOptionsBase<Startup> commandLineOptions)
            : base(commandLineOptions)
        {
        }
    }
}
