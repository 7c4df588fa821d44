/*
 * Fills unset HeartbeatSourceOptions values from defaults supplied by a subclass. As a
 * post-configure step it runs after the regular configure actions, so values that are already set
 * are kept.
 */
using System;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Beats.Client.Infrastructure
{
    /// <summary>
    /// The <see cref="HeartbeatSourceOptions"/> post configuration.
    /// </summary>
    public abstract class HeartbeatSourceOptionsConfigurator : IPostConfigureOptions<HeartbeatSourceOptions>
    {
        private readonly Lazy<HeartbeatSourceOptions> defaults;

        /// <summary>
        /// Initializes a new instance of the <see cref="HeartbeatSourceOptionsConfigurator"/> class.
        /// </summary>
        protected HeartbeatSourceOptionsConfigurator()
        {
            // Lazy makes GetDefaultOptions run at most once, and only when some value is actually
            // missing. It is passed as a delegate, so the subclass override is not called during
            // construction.
            defaults = new Lazy<HeartbeatSourceOptions>(GetDefaultOptions);
        }

        /// <summary>
        /// Returns the default configuration options.
        /// </summary>
        /// <returns>Configuration options.</returns>
        protected abstract HeartbeatSourceOptions GetDefaultOptions();

        /// <inheritdoc/>
        public void PostConfigure(string name, HeartbeatSourceOptions options)
        {
            if (!options.NodeType.HasValue)
            {
                options.NodeType = defaults.Value.NodeType;
            }

            // Only null counts as unset here. An empty or blank ID is kept and left for the
            // validator to reject.
            if (options.SourceId == null)
            {
                options.SourceId = defaults.Value.SourceId;
            }

            // The default TimeSpan is zero, so an explicit zero is also replaced, while negative
            // values are kept.
            if (options.Period == default)
            {
                options.Period = defaults.Value.Period;
            }

            if (options.Expiration == default)
            {
                options.Expiration = defaults.Value.Expiration;
            }

            if (options.StopTimeout == default)
            {
                options.StopTimeout = defaults.Value.StopTimeout;
            }
        }
    }
}
