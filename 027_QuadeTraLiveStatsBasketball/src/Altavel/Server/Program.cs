/*
 * Entry point: parses the arguments into CommandLineOptions, then runs the Application with a new
 * BootstrapperFactory and the server metadata singleton.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Infrastructure;
using QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL;

namespace QuadeTra.LiveStats.Basketball.Altavel.Server
{
    public static class Program
    {
        private static void Main(string[] args)
        {
            var bootstrapperFactory = new BootstrapperFactory();
            // The same singleton is also the metadata that EnvironmentFactory hands to each
            // environment.
            var metadata = ServerBasketballApplicationMetadata.Instance;
            var application = new Application(new CommandLineOptions(args));
            application.Run(bootstrapperFactory, metadata);
        }
    }
}
