/*
 * Answers GET api/diagnostics/version with the version string of the assembly that holds this
 * controller.
 */
using Microsoft.AspNetCore.Mvc;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace QuadeTra.LiveStats.DesktopBase.Api.Diagnostics
{
    [ExcludeFromCodeCoverage]
    [ApiController]
    public sealed class DiagnosticsController : ControllerBase
    {
        [HttpGet]
        [Route("api/diagnostics/version")]
        public string Version()
        {
            // Yields null when the assembly name has no version.
            return Assembly.GetExecutingAssembly().GetName().Version?.ToString();
        }
    }
}
