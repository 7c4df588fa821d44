/*
 * Serves the desktop UI's index.html from the UI folder under the application's base directory at
 * the site root.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.IO;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Api
{
    [Route("")]
    public class IndexController : Controller
    {
        [Route("")]
        public IActionResult UiEntryPoint()
        {
            var assemblyPath = AppDomain.CurrentDomain.BaseDirectory;
            var filePath = Path.Combine(assemblyPath, "UI");
            // The file is read from disk on each request, so edits show without a rebuild.
            return PhysicalFile(filePath + "/index.html", "text/html");
        }
    }
}
