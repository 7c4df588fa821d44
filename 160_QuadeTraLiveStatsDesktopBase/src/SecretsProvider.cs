/*
 * Holds secret lookup functions by integer index, each taking the environment type so one index
 * can yield a different secret per environment.
 */
using QuadeTra.LiveStats.Configuration.Environments;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.DesktopBase
{
    public sealed class SecretsProvider
    {
        private readonly Dictionary<int, Func<EnvironmentType, string>> _secrets = new Dictionary<int, Func<EnvironmentType, string>>();

        /// <summary>
        /// Dictionary.Add throws if the index is already registered, so each index can be set only
        /// once.
        /// </summary>
        public void Add(int index, Func<EnvironmentType, string> getSecret)
        {
            _secrets.Add(index, getSecret);
        }

        /// <summary>
        /// Returns an empty string both for an unknown index and for a lookup function that returns
        /// null.
        /// </summary>
        public string Get(int index, EnvironmentType environmentType)
        {
            _secrets.TryGetValue(index, out var getSecret);
            var secret = getSecret?.Invoke(environmentType);
            return secret ?? string.Empty;
        }
    }
}
