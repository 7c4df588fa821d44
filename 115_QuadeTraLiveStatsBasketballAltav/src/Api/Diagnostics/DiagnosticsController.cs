/*
 * Exposes one Web API GET route that returns the version number of the assembly containing this
 * controller, as text.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Web.Http;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Api.Diagnostics
{
    [ExcludeFromCodeCoverage]
    public class DiagnosticsController : ApiController
    {
        [HttpGet]
        [Route("api/diagnostics/version")]
        public string Version()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
