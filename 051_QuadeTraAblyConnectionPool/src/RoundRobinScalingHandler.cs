/*
 * Decides when a round-robin connection pool grows or shrinks. It uses per-second send counts kept
 * in Series over a lookback window. CalculateUtilizationPercentage trims old samples and caches
 * the limit, average and utilization. TryScale reads those cached values, so it must be called
 * after Calculate. Scaling up adds enough connections at once, while scaling down waits out
 * ScaledownAfter and then removes one connection per call.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using IO.Ably;
using IO.Ably.Realtime;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.Ably.ConnectionPool
{
    public class RoundRobinScalingHandler<T>
    {
        private readonly RoundRobinPublisherOptions _options;
        private readonly ILogger<RoundRobinScalingHandler<T>> _logger;

        /// <summary>
        /// Together with _scaledownStart, this tracks whether low utilization has lasted long
        /// enough for a downscale.
        /// </summary>
        internal ScaleAction _lastAction;
        internal DateTime _scaledownStart;

        /// <summary>
        /// Cached by CalculateUtilizationPercentage and read later by ScaleUp; stays zero until the
        /// first non-empty calculation.
        /// </summary>
        private int _limit;
        private double _average;
        private int _currentUtilizationPercentage;
        public ConcurrentDictionary<DateTime, int> Series { get; }
        public ConcurrentDictionary<string, RoundRobinConnection<T>> Connections { get; }

        public RoundRobinScalingHandler(
            ILogger<RoundRobinScalingHandler<T>> logger,
            IOptions<RoundRobinPublisherOptions> options)
        {
            Connections = new ConcurrentDictionary<string, RoundRobinConnection<T>>();
            Series = new ConcurrentDictionary<DateTime, int>();

            _logger = logger;
            _options = options.Value;

            _limit = 0;
            _average = 0;
            _currentUtilizationPercentage = 0;
            _lastAction = ScaleAction.None;
            _scaledownStart = DateTime.UtcNow;
        }

        public int CalculateUtilizationPercentage()
        {
            // A sample is dropped when its key is at least LookbackSpan behind the current whole
            // second; with a span of 60 s at 12:01:00, the 12:00:00 sample goes.
            foreach (var item in Series.Where(x => Helper.GetCurrentPointInTime() - x.Key >= _options.LookbackSpan))
            {
                Series.TryRemove(item.Key, out var o);
            }

            // With no recent samples utilization is reported as zero and the stored average and
            // utilization are reset to zero.
            if (Series.IsEmpty)
            {
                _average = 0;
                _currentUtilizationPercentage = 0;
                return 0;
            }

            // For example, 2 connections at a RateLimit of 50 give a limit of 100; samples 30 and
            // 41 average 35.5, rounded up to 36, which gives 36%.
            _limit = (int)(Connections.Count * _options.RateLimit);
            _average = Math.Ceiling(Series.Average(x => x.Value));
            _currentUtilizationPercentage = (int)(_average / _limit * 100);
            return _currentUtilizationPercentage;
        }

        public void TryScale(Action scalingUpAction, Action scalingDownAction)
        {
            // The upscale check comes first, so a pool at its minimum size can still grow.
            if (_currentUtilizationPercentage >= _options.UpscaleThreshold)
            {
                ScaleUp(scalingUpAction);

                return;
            }

            // At exactly the minimum size the downscale timer is reset, so any later downscale has
            // to wait a full window again.
            if (Connections.Count == _options.MinimumPoolSize)
            {
                _lastAction = ScaleAction.None;
                _scaledownStart = DateTime.UtcNow;
                return;
            }

            if (_currentUtilizationPercentage <= _options.DownscaleThreshold)
            {
                ScaleDown(scalingDownAction);
            }
        }

        internal void ScaleUp(Action scalingAction)
        {
            // For example, a limit of 100 at an 80% threshold allows 80; an average of 95 gives
            // ceil((95 - 80) / 50) = 1 new connection.
            var acceptableLimit = _limit * _options.UpscaleThreshold * 0.01;
            var howMuchToAdd = (int)(Math.Ceiling((_average - acceptableLimit) / _options.RateLimit));
            _logger.LogDebug($"[Ably] Adding {howMuchToAdd} connection/s to the connection pool. [{Connections.Count} + {howMuchToAdd}]");

            _lastAction = ScaleAction.Up;
            _scaledownStart = DateTime.UtcNow;
            for (var i = 0; i < howMuchToAdd; i++)
            {
                scalingAction();
            }
        }

        internal void ScaleDown(Action scalingAction)
        {
            // Once a downscale has started and ScaledownAfter has passed, every further call
            // removes one connection, because _scaledownStart is not reset after a removal.
            var isDownscaleTimeWindowReached = _scaledownStart.AddMilliseconds(_options.ScaledownAfter.TotalMilliseconds) <= DateTime.UtcNow;
            if (_lastAction == ScaleAction.Down && isDownscaleTimeWindowReached)
            {
                var howMany = 1;

                _logger.LogDebug($"[Ably] Removing {howMany} connection/s from the connection pool. [{Connections.Count} - {howMany}]");
                scalingAction();
                return;
            }

            // The first low reading after a different action starts the downscale window; repeated
            // low readings keep the original start.
            if (_lastAction != ScaleAction.Down)
            {
                _scaledownStart = DateTime.UtcNow;
            }

            _lastAction = ScaleAction.Down;
        }
    }
}
