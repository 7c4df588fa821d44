/*
 * Starts the ALTAVAN basketball server. It wraps the arguments in command-line options, then
 * passes the bootstrapper factory and the metadata singleton to Application.Run.
 */
namespace QuadeTra.LiveStats.Basketball.Altavan.Server
{
    using Configuration;
    using DesktopBase.AspNet.Server;
    using Infrastructure.ALTAVAN;
    using Infrastructure;

    public static class Program
    {
        private static void Main(string[] args)
        {
            var bootstrapperFactory = new BootstrapperFactory();
            var basketballApplicationMetadata = ServerBasketballApplicationMetadata.Instance;
            var application = new Application(new CommandLineOptions(args));
            application.Run(bootstrapperFactory, basketballApplicationMetadata);
        }
    }
}
