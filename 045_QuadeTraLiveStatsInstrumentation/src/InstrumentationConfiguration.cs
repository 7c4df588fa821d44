/*
 * Holds the settings that Instrument reads on every call: the key formatter, one list of
 * publishers per metric kind, and optional callbacks run around timings.
 * InstrumentationConfigurationBuilder collects these through chained With calls. Build then hands
 * its own list instances to a new InstrumentationConfiguration without copying them. Empty is the
 * fallback configuration, with no publishers and no callbacks, and its formatter produces keys
 * under Apps.Unknown.unknown, since the host name is lower-cased.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Instrumentation.LogPublishers;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.Publishers;

namespace QuadeTra.LiveStats.Instrumentation
{
    public sealed class InstrumentationConfiguration
    {
        /// <summary>
        /// Key formatter to use to construct the metric message for each metric.
        /// </summary>
        public IMetricKeyFormatter KeyFormatter { get; private set; }

        /// <summary>
        /// The set of publishers to process each gauge.
        /// </summary>
        public List<IGaugePublisher> GaugePublishers {get; private set;}

        /// <summary>
        /// The set of publishers to process each counter.
        /// </summary>
        public List<ICounterPublisher> CounterPublishers { get; private set; }

        /// <summary>
        /// The set of publishers to process each timing.
        /// </summary>
        public List<ITimingPublisher> TimingPublishers { get; private set; }

        /// <summary>
        /// The set of publishers to process each measurment set.
        /// </summary>
        public List<IMeasurementsPublisher> MeasurementsPublishers { get; private set; }

        /// <summary>
        /// Method to call when beginning a timing. If null then nothing is called on start of a timing.
        /// </summary>
        public Action<IOperationTiming> OnStartTiming { get; private set; }

        /// <summary>
        /// Method to call when completing a timing. If null then nothing is called at the end of a timing.
        /// </summary>
        public Action<IOperationTiming> OnEndTiming { get; private set; }


        /// <summary>
        /// Internal, so code outside this assembly gets a configuration only from the builder or
        /// from Empty. Arguments are stored as given with no null checks. The builder always
        /// supplies non-null lists and an already checked formatter.
        /// </summary>
        internal InstrumentationConfiguration(IMetricKeyFormatter keyFormatter, List<IGaugePublisher> gaugePublishers, List<ICounterPublisher> counterPublishers,
            List<ITimingPublisher> timingPublishers, List<IMeasurementsPublisher> measurementPublishers, Action<IOperationTiming> onStartTiming, Action<IOperationTiming> onEndTiming)
        {
            GaugePublishers = gaugePublishers;
            CounterPublishers = counterPublishers;
            TimingPublishers = timingPublishers;
            MeasurementsPublishers = measurementPublishers;
            OnStartTiming = onStartTiming;
            OnEndTiming = onEndTiming;
            KeyFormatter = keyFormatter;
        }

        /// <summary>
        /// The shared instance the store returns while no configuration is set. Its lists are empty
        /// and both callbacks are null, so anything reading it finds nothing to publish to and
        /// nothing to call.
        /// </summary>
        public static readonly InstrumentationConfiguration Empty = new InstrumentationConfiguration(
            new DefaultMetricKeyFormatter("Unknown", "Unknown"),
            new List<IGaugePublisher>(),
            new List<ICounterPublisher>(), new List<ITimingPublisher>(), new List<IMeasurementsPublisher>(),
            null, null);
    }
    
    /// <summary>
    /// Gathers publishers in the order they are added, which is the order Instrument later calls
    /// them in. The formatter is required up front, while publishers and callbacks are all
    /// optional.
    /// </summary>
    public sealed class InstrumentationConfigurationBuilder
    {
        private Action<IOperationTiming> onStartTiming;

        private Action<IOperationTiming> onEndTiming;

        /// <summary>
        /// Fixed when New is called; unlike the publishers and callbacks, it cannot be changed
        /// afterwards.
        /// </summary>
        private readonly IMetricKeyFormatter metricKeyFormatter;

        private readonly List<IGaugePublisher> gaugePublishers = new List<IGaugePublisher>();

        private readonly List<ICounterPublisher> counterPublishers = new List<ICounterPublisher>();

        private readonly List<ITimingPublisher> timingPublishers = new List<ITimingPublisher>();

        private readonly List<IMeasurementsPublisher> measurementsPublishers = new List<IMeasurementsPublisher>();

        private InstrumentationConfigurationBuilder(IMetricKeyFormatter metricKeyFormatter)
        {
            if(metricKeyFormatter == null)
                throw new ArgumentNullException("metricKeyFormatter");
            this.metricKeyFormatter = metricKeyFormatter;
        }

        public static InstrumentationConfigurationBuilder New(IMetricKeyFormatter metricKeyFormatter)
        {
            return new InstrumentationConfigurationBuilder(metricKeyFormatter);
        }

        /// <summary>
        /// Appends without checking for null or duplicates. A publisher added twice receives each
        /// gauge twice, once per entry.
        /// </summary>
        public InstrumentationConfigurationBuilder WithGaugePublisher(IGaugePublisher gaugePublisher)
        {
            gaugePublishers.Add(gaugePublisher);
            return this;
        }

        public InstrumentationConfigurationBuilder WithCounterPublisher(ICounterPublisher counterPublisher)
        {
            counterPublishers.Add(counterPublisher);
            return this;
        }

        public InstrumentationConfigurationBuilder WithTimerPublisher(ITimingPublisher timingPublisher)
        {
            timingPublishers.Add(timingPublisher);
            return this;
        }
        
        public InstrumentationConfigurationBuilder WithMeasurmentsPublisher(IMeasurementsPublisher measurementsPublisher)
        {
            measurementsPublishers.Add(measurementsPublisher);
            return this;
        }
        
    
        /// <summary>
        /// Replaces any callback set before rather than chaining it. Passing null removes it, so
        /// BeginTiming then calls nothing.
        /// </summary>
        public InstrumentationConfigurationBuilder WithOnStartTiming(Action<IOperationTiming> onStartTimingCallback)
        {
            onStartTiming = onStartTimingCallback;
            return this;
        }

        /// <summary>
        /// This callback runs from Instrument.EndTiming only after the timing has been published,
        /// and only when the timing has a duration.
        /// </summary>
        public InstrumentationConfigurationBuilder WithOnEndTiming(Action<IOperationTiming> onEndTimingCallback)
        {
            onEndTiming = onEndTimingCallback;
            return this;
        }

        /// <summary>
        /// The lists go out by reference, so configurations from repeated Build calls share them
        /// with this builder. The callbacks and formatter are captured as they are at this call.
        /// </summary>
        public InstrumentationConfiguration Build()
        {
            return new InstrumentationConfiguration(metricKeyFormatter, gaugePublishers, counterPublishers, timingPublishers, measurementsPublishers, onStartTiming, onEndTiming);
        }
    }
}
