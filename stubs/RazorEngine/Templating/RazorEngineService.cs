// Replacement of the RazorEngine package (not served by any registry): RunCompile hands the
// template on to a RazorLight engine. Each calling assembly gets its own engine, which compiles
// the templates against that assembly and the assemblies it references, so the templates can
// name its model types (System.Formats.Nrbf, which the runtime lists but does not ship, is left
// out); compiled templates are cached by name.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.CompilerServices;
using RazorLight;

namespace RazorEngine.Templating
{
    internal sealed class RazorEngineService : IRazorEngineService
    {
        private readonly ConcurrentDictionary<Assembly, IRazorLightEngine> engines = new ConcurrentDictionary<Assembly, IRazorLightEngine>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string RunCompile(string templateSource, string name, Type modelType = null, object model = null)
        {
            var engine = engines.GetOrAdd(Assembly.GetCallingAssembly(), assembly => new RazorLightEngineBuilder()
                .SetOperatingAssembly(assembly)
                .ExcludeAssemblies("System.Formats.Nrbf")
                .UseMemoryCachingProvider()
                .Build());

            return engine.CompileRenderStringAsync(name, templateSource, model).GetAwaiter().GetResult();
        }
    }
}
