// Replacement of the RazorEngine package (not served by any registry): the members that 189 calls.
// Engine.Razor is the one shared template service; templates are compiled and rendered by RazorLight.
using RazorEngine.Templating;

namespace RazorEngine
{
    public static class Engine
    {
        public static IRazorEngineService Razor { get; } = new RazorEngineService();
    }
}
