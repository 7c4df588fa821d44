using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Instrumentation.Publishers;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Instrumentation
{
	/// <summary>
	/// Meta information on the instrumentation system itself.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Before using any of the instrumentation, the singleton instance of this class must be properly initialized,
	/// usually immediately at the program's startup entry point. At such point, the consumer must instantiate an
	/// InstrumentationConfiguration object containing the publishers that will be responsible for dispatching the metrics.
    /// </para>
	/// </remarks>
	public static class InstrumentationManager
	{
        /// <summary>
        /// Logger for client messages
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger(typeof (InstrumentationManager));

        /// <summary>
        /// Flag to stop us repeatedly logging if initialization is present.
        /// </summary>
        private static bool alreadyLoggedDisabled;

        /// <summary>
        /// Determines whether the instrumentation system has been initialized.
        /// </summary>
        private static bool initialized = false;

        /// <summary>
	    /// Determines whether the instrumentation system has been initialized.
	    /// </summary>
	    public static bool Initialized
	    {
            get
            {
                // The flag makes the warning appear once per process, not once per dropped metric;
                // there is no locking, so concurrent first calls may log it more than once.
                if (!initialized && !alreadyLoggedDisabled)
                {
                    Logger.Warn("Instrumentation is disabled, no metrics will be recorded. Call InstrumentationManager.Initialize first.");
                    alreadyLoggedDisabled = true;
                }
                return initialized;
            }
	    }

	    /// <summary>
	    /// Once initialized, you can record metrics via static methods on the <see cref="Instrument"/> class.
	    /// </summary>
	    /// <param name="instrumentationConfiguration">The configuration containing the publisher instances used to
	    /// dispatch the metrics. You can use the <see cref="InstrumentationConfigurationBuilder"/> class to help
	    /// build your configuration.</param>
        /// <exception cref="InvalidOperationException">Thrown if the instrumentation module is already initialized.</exception>
	    public static void Initialize(InstrumentationConfiguration instrumentationConfiguration)
	    {
	        // This reads the public property, so calling Initialize first also sets the
	        // disabled-warning flag once. Initialize is not atomic, so concurrent calls can both
	        // succeed.
	        if (Initialized)
	            throw new InvalidOperationException("Instrumentation is already initialized");
            // A null configuration is accepted here; the store then reports Empty.
            InstrumentationConfigurationStore.Configuration = instrumentationConfiguration;
            initialized = true;
            Logger.Notice("Instrumentation started");
	    }

		/// <summary>
		/// This method disposes related publishers.
		/// </summary>
		public static void Stop()
		{
			// The flag is cleared first so new metrics are dropped while the publishers are
			// disposed. Measurement publishers are not disposed or cleared.
			initialized = false;

			DisposeAndClear(InstrumentationConfigurationStore.Configuration.GaugePublishers);
			DisposeAndClear(InstrumentationConfigurationStore.Configuration.CounterPublishers);
			DisposeAndClear(InstrumentationConfigurationStore.Configuration.TimingPublishers);
		}

		/// <summary>
		/// Dispose of publishers and then clear the configured publishers from the publisher store.
		/// </summary>
		/// <typeparam name="TPublisher"></typeparam>
		/// <param name="publishers"></param>
		private static void DisposeAndClear<TPublisher>(ICollection<TPublisher> publishers)
			where TPublisher : IDisposable
		{
			// One failing Dispose is logged and the remaining publishers are still disposed and
			// cleared.
			foreach (var publisher in publishers)
			{
				try
				{
					publisher.Dispose();
				}
				catch(Exception e)
				{
                    Logger.Error("Error disposing publisher", e);
				}
			}
			// This clears the configuration's own lists, so reinitializing with the same
			// configuration object gives no publishers.
			publishers.Clear();
		}
	}
    
}
