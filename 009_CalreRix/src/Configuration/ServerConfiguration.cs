/*
 * Default server settings. The constructor takes server, command type, bot and port, and fills in
 * fixed defaults for the rest.
 */
namespace CalreRix.Configuration
{
    public class ServerConfiguration : IServerConfiguration
    {
        public string Server { get; set; }
        public CommandType Command { get; set; }
        public int Bot { get; set; }
        public int DataStreamDelay { get; set; }
        public int RetryConnectionDelay { get; set; }
        public int Channel { get; set; }
        public int Port { get; set; }

        /// <summary>
        /// These get-only auto-properties can be assigned only in the constructor, so the value
        /// 5000 set there cannot change later.
        /// </summary>
        public int ReadTimeOut { get; }
        public int WriteTimeOut { get; }

        public bool EmulateStartStopSignal { get; set; }

        /// <summary>
        /// DataStreamDelay and Channel are not set here and stay 0 unless assigned afterwards.
        /// Start/stop emulation is on by default.
        /// </summary>
        public ServerConfiguration(string server, CommandType command, int bot, int port)
        {
            Server = server;
            Command = command;
            Bot = bot;
            Port = port;
            RetryConnectionDelay = 3000;
            ReadTimeOut = 5000;
            WriteTimeOut = 5000;
            EmulateStartStopSignal = true;
        }
    }
}
