namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Configurations
{
    /// <summary>
    /// Settings read from config.json in the application data folder; a missing file gives these
    /// defaults. ProgramDataPath and LogFilePath are always set by App at start.
    /// </summary>
    public class Configuration
    {
        public bool IsAutoUpdaterDisabled { get; set; }

        public bool IsIceHockeyDisabled { get; set; }

        /// <summary>
        /// Empty means no remote logging. An http(s) address is posted to, any other host gets
        /// UDP.
        /// </summary>
        public string GraylogHostName { get; set; }

        public int GraylogPort { get; set; }

        public string GraylogUserName { get; set; }

        /// <summary>
        /// Stored encrypted; App reads it through DecryptUtils.
        /// </summary>
        public string GraylogPassword { get; set; }

        public string AutoUpdaterServiceBaseUrl { get; set; }

        public string AutoUpdaterBootstrapperUrl { get; set; }

        public string ProgramDataPath { get; set; }

        public string LogFilePath { get; set; }
    }
}
