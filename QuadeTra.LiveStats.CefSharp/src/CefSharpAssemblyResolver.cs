using System;
using CefSharp;

namespace QuadeTra.LiveStats.CefSharp
{
    /// <summary>
    /// Hooks the CefSharp assembly lookup into the process at start and, at exit, shuts the
    /// browser down and unhooks it.
    /// </summary>
    public static class CefSharpAssemblyResolver
    {
        public static void Initialize()
        {
            AppDomain.CurrentDomain.AssemblyResolve += CefSharpInitializer.Resolver;
        }

        public static void Shutdown()
        {
            if (Cef.IsInitialized)
            {
                Cef.Shutdown();
            }

            AppDomain.CurrentDomain.AssemblyResolve -= CefSharpInitializer.Resolver;
        }
    }
}
