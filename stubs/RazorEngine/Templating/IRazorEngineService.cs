// Replacement of the RazorEngine package (not served by any registry): the template service that
// Engine.Razor hands out, with the one call 189 makes.
using System;

namespace RazorEngine.Templating
{
    public interface IRazorEngineService
    {
        /// <summary>
        /// Compiles the template under the given name, unless a template of that name is compiled
        /// already (the cached one is used then), and runs it with the model.
        /// </summary>
        string RunCompile(string templateSource, string name, Type modelType = null, object model = null);
    }
}
