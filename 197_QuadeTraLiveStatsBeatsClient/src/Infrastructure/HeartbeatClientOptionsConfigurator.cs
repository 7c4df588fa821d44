using System;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Beats.Client.Infrastructure
{
    /// <summary>
    /// The <see cref="HeartbeatClientOptions"/> post configuration.
    /// </summary>
    public abstract class HeartbeatClientOptionsConfigurator : IPostConfigureOptions<HeartbeatClientOptions>
    {
        /// <summary>
        /// Defaults are created once, on first need, and only if a value is missing.
        /// </summary>
        private readonly Lazy<HeartbeatClientOptions> defaults;

        /// <summary>
        /// Initializes a new instance of the <see cref="HeartbeatClientOptionsConfigurator"/> class.
        /// </summary>
        protected HeartbeatClientOptionsConfigurator()
        {
            defaults = new Lazy<HeartbeatClientOptions>(GetDefaultOptions);
        }

        /// <summary>
        /// Returns the default configuration options.
        /// </summary>
        /// <returns>Configuration options.</returns>
        protected abstract HeartbeatClientOptions GetDefaultOptions();

        /// <inheritdoc/>
        public void PostConfigure(string name, HeartbeatClientOptions options)
        {
            // Only null triggers the default; an empty or whitespace value is kept and left to the
            // validator.
            if (options.Endpoint == null)
            {
                options.Endpoint = defaults.Value.Endpoint;
            }

            if (options.ApiKey == null)
            {
                options.ApiKey = defaults.Value.ApiKey;
            }
        }
    }
}
