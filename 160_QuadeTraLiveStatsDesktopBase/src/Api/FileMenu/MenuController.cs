/*
 * Exposes an HTTP endpoint that hands application shutdown to the injected exit manager.
 */
using QuadeTra.LiveStats.Configuration.Application;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.DesktopBase.Api.FileMenu
{
    [ApiController]
    public sealed class MenuController : ControllerBase
    {
        private readonly ILogger<MenuController> _logger;
        private readonly IApplicationExitManager _applicationExitManager;

        public MenuController(
            ILogger<MenuController> logger,
            IApplicationExitManager applicationExitManager)
        {
            _logger = logger;
            _applicationExitManager = applicationExitManager;
        }

        /// <summary>
        /// A plain GET on api/menu/exit starts shutdown; the action sends back no body, and how
        /// shutdown proceeds is up to the exit manager.
        /// </summary>
        [HttpGet]
        [Route("api/menu/exit")]
        public void Exit()
        {
            _applicationExitManager.Shutdown();
        }
    }
}
