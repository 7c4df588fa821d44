/*
 * Immutable settings for getting scoreboard data through the cloud service: address, port, user
 * name, token and bot number. The cloud reader copies all of them into its library configuration.
 */
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    /// <summary>
    /// Connection and credential values for the cloud relay; fixes the interface type to
    /// ZalviMexCloud.
    /// </summary>
    public class ZalviMexCloudScoreboardReaderSettings : ZalviMexScoreboardReaderSettings
    {
        public int PortNumber { get; }
        public string ZalvimexCloudUrl { get; }
        public string ZalvimexUserName { get; }
        public string ZalvimexToken { get; }
        public int BotNumber { get; }

        /// <summary>
        /// Each value is stored as given, with no checks. The base constructor receives
        /// ZalviMexCloud, and the reader factory switches on that value to create the cloud reader.
        /// </summary>
        public ZalviMexCloudScoreboardReaderSettings(string zalvimexCloudUrl, int portNumber, string zalvimexUserName, string zalvimexToken, int botNumber) 
            :base(ScoreboardInterfaceType.ZalviMexCloud)
        {
            PortNumber = portNumber;
            ZalvimexCloudUrl = zalvimexCloudUrl;
            ZalvimexUserName = zalvimexUserName;
            ZalvimexToken = zalvimexToken;
            BotNumber = botNumber;
        }
    }
}
