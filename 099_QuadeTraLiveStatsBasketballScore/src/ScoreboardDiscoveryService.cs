/*
 * Finds the IP address of a score hub on the local network. It lists LAN addresses, resolves each
 * one's hostname in parallel, and returns the first address whose lowercased hostname starts with
 * the configured prefix. Failures while listing or resolving are logged and count as no match, so
 * the result is false instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface
{
    public class ScoreboardDiscoveryService : IScoreboardDiscoveryService
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<ScoreboardDiscoveryService>();

        private readonly string _scoreHubHostnamePrefix;
        private readonly IIpsProvider _ipsProvider;
        private readonly IHostnameResolver _hostnameResolver;

        public ScoreboardDiscoveryService(string scoreHubHostnamePrefix, IIpsProvider ipsProvider, IHostnameResolver hostnameResolver)
        {
            _scoreHubHostnamePrefix = scoreHubHostnamePrefix;
            _ipsProvider = ipsProvider;
            _hostnameResolver = hostnameResolver;
        }

        /// <summary>
        /// Blocks until every lookup has finished. Results are added in completion order, so when
        /// several hosts match, which one is returned can vary between calls.
        /// </summary>
        public bool TryGetScoreHubIp(out string ipAddress)
        {
            ipAddress = null;
            IEnumerable<string> ips = GetIps();

            var pairs = new List<(string, string)>();
            Task.WaitAll(ips.Select(ip => Task.Factory.StartNew(() =>
            {
                (string, string)? pair = ResolveHostname(ip);
                if (!pair.HasValue)
                {
                    return;
                }
                // Lookups run concurrently, so adding to the shared list needs the lock.
                lock (pairs)
                {
                    pairs.Add(pair.Value);
                }
            })).ToArray());

            // Only the hostname is lowercased, so a prefix with uppercase letters never matches;
            // with no match the default tuple gives a null Item1.
            string scoreHubIp =
                pairs.FirstOrDefault(pair => pair.Item2.ToLowerInvariant().StartsWith(_scoreHubHostnamePrefix))
                    .Item1;
            
            if (string.IsNullOrEmpty(scoreHubIp))
            {
                return false;
            }

            ipAddress = scoreHubIp;
            return true;
        }

        /// <summary>
        /// A failure to list addresses gives an empty list, so TryGetScoreHubIp returns false.
        /// </summary>
        private IEnumerable<string> GetIps()
        {
            try
            {
                return _ipsProvider.GetIpsInLan();
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Error when getting ip addresses");
                return new List<string>();
            }
        }

        /// <summary>
        /// Gives null when the hostname cannot be resolved or the resolver throws, so that address
        /// is skipped.
        /// </summary>
        private (string, string)? ResolveHostname(string ip)
        {
            try
            {
                if (!_hostnameResolver.TryResolveHostname(ip, out string hostname))
                {
                    return null;
                }
                return (ip, hostname);
            }
            catch (Exception exc)
            {
                _logger.Error(exc, "Error when resolving hostname for ip " + ip);
                return null;
            }
        }
    }
}
