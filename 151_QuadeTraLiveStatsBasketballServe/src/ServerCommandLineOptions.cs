/*
 * Server command-line options, passing the arguments unchanged to CommandLineOptions.
 */
using QuadeTra.LiveStats.Basketball.Infrastructure;

namespace QuadeTra.LiveStats.Basketball.Server
{
    public class ServerCommandLineOptions : CommandLineOptions
    {
        public ServerCommandLineOptions(string[] args) : base(args)
        {
        }
    }
}
