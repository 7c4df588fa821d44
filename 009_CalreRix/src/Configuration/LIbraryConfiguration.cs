/*
 * Bundles credentials and server settings into one object. Both are public fields holding the
 * references passed to the constructor.
 */
namespace CalreRix.Configuration
{
    public class LibraryConfiguration
    {
        public IAuthentication Authentication;
        public IServerConfiguration ServerConfiguration;

        public LibraryConfiguration(IAuthentication authentication, IServerConfiguration configuration)
        {
            Authentication = authentication;
            ServerConfiguration = configuration;
        }
    }
}
