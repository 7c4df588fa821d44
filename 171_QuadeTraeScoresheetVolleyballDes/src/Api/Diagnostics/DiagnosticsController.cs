/*
 * Exposes a GET endpoint at api/diagnostics/version that returns the version number of the
 * assembly containing this controller as plain text.
 */
using System.Reflection;
using Microsoft.AspNetCore.Mvc;

namespace QuadeTra.eScoresheet.Volleyball.DesktopBase.Api.Diagnostics
{
    [ApiController]
    [Route("api/diagnostics")]
    public class DiagnosticsController: Controller
    {
        [HttpGet("version")]
        public string Version()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
