/*
 * Looks up resource strings across several ResourceManager instances in the order they were
 * passed, returning the first non-null string found. The two Get overloads differ only in whether
 * a culture is passed on to GetString.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Resources;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Resources
{
    public class ResourceManagerMediator<TResourceName> : IResourceManager<TResourceName>
    {
        private readonly ResourceManager[] _resourceManagers;

        public ResourceManagerMediator(params ResourceManager[] resourceManagers)
        {
            _resourceManagers = resourceManagers;
        }

        public string Get(string name)
            => FirstOrDefault(resourceManager => resourceManager.GetString(name));

        public string Get(string name, CultureInfo culture)
            => FirstOrDefault(resourceManager => resourceManager.GetString(name, culture));

        /// <summary>
        /// Select is lazy, so managers after the first match are never queried; with no managers or
        /// no match the result is null.
        /// </summary>
        private T FirstOrDefault<T>(Func<ResourceManager, T> actionWithResult) where T : class
        {
            return _resourceManagers
                .Select(actionWithResult)
                .FirstOrDefault(result => result != null);
        }
    }
}
