/*
 * Immutable options for one scoreboard reader: interface type, Zalvimex endpoint and credentials,
 * port, bot number, delay and channel. Each value is set once in the constructor and exposed only
 * through a getter.
 */
namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    public class ScoreboardReaderSettings
    {
        public int PortNumber { get; }
        public string ZalvimexUrl { get; }
        public string ZalvimexUserName { get; }
        public string ZalvimexToken { get; }
        public int BotNumber { get; }
        public ScoreboardInterfaceType ScoreboardInterfaceType { get; }
        public int Delay { get; }
        public int Channel { get; }

        /// <summary>
        /// Delay and channel default to 0 when omitted; no argument is validated or null-checked.
        /// </summary>
        public ScoreboardReaderSettings(ScoreboardInterfaceType scoreboardInterfaceType, string zalvimexUrl, int portNumber,string zalvimexUserName,string zalvimexToken, int botNumber,int delay = 0, int channel = 0)
        {
            ScoreboardInterfaceType = scoreboardInterfaceType;
            PortNumber = portNumber;
            ZalvimexUrl = zalvimexUrl;
            ZalvimexUserName = zalvimexUserName;
            ZalvimexToken = zalvimexToken;
            BotNumber = botNumber;
            Delay = delay;
            Channel = channel;
        }
    }
}
