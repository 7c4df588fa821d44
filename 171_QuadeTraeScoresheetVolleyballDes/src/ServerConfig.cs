/*
 * Configuration shape bound in BootstrapperBase.Start, carrying the Cors string array.
 */
namespace QuadeTra.eScoresheet.Volleyball.DesktopBase
{
    public class ServerConfig
    {
        public string[] Cors { get; set; }
    }
}
