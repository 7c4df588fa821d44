/*
 * Builds the default configuration reader for a basketball environment by giving the base class
 * this app's league, the download base addresses and the client secret; the app-specific address
 * goes in both the third and the sixth argument.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure {
    public class DefaultEnvironmentConfigurationReader : DefaultEnvironmentConfigurationReaderBase {
        private const string ProdS3BaseUri = "http://download.example/MultiSportLiveStats/LiveStats.ALTAVEL/";

        private const string MultiSportProdS3BaseUri = "http://download.example/MultiSportLiveStats/";

        private const string ClientSecret = "<client-secret>";

        public DefaultEnvironmentConfigurationReader(Basketball.Configuration.LiveStatsEnvironment environment) : base(environment, League.Altavel, ProdS3BaseUri, MultiSportProdS3BaseUri, ClientSecret, ProdS3BaseUri) { }
    }
}
