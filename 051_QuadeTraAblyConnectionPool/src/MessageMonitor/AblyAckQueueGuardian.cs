using Microsoft.Extensions.Logging;
using System;
using System.Threading;
using System.Collections;
using System.Reflection;
using IO.Ably;

namespace QuadeTra.Ably.ConnectionPool.MessageMonitor
{
    /// <summary>
    /// Every 2 seconds this checks how many messages wait for an ack, and forces a reconnect when
    /// the count passes the threshold.
    /// </summary>
    public class AblyAckQueueGuardian : IDisposable
    {
        private readonly AblyRealtime _realtime;
        private readonly MessageMonitor.CustomTransportFactory _transportFactory;
        private readonly uint _threshold;
        private Timer _timer;
        private IList _ackQueue;
        private ILogger<AblyAckQueueGuardian> _logger;

        public AblyAckQueueGuardian(ILogger<AblyAckQueueGuardian> logger, AblyRealtime realtime, MessageMonitor.CustomTransportFactory transportFactory, uint threshold = 100)
        {
            _realtime = realtime;
            _transportFactory = transportFactory;
            _logger = logger;
            _threshold = threshold;
            // The first check runs 2 seconds after construction, then every 2 seconds.
            _timer = new Timer(Callback, null, TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(2));

            // Reports 0 until the queue has been found.
            Static.Meter.CreateObservableGauge("ably_ack_queue_size", () => _ackQueue?.Count ?? 0);
        }

        private void Callback(object state)
        {
            if (_realtime.Connection.State != IO.Ably.Realtime.ConnectionState.Connected)
            {
                return;
            }

            // We cannot get the ackqueue until the state is connected
            if (_ackQueue == null)
            {
                // Looked up once and cached as the client's live list, so later counts need no
                // reflection.
                _ackQueue = GetAckQueue();

                // If we can't find the queue, the Ably library has changed now so we should not use this anymore
                if (_ackQueue == null)
                {
                    return;
                }
            }

            // Only a count strictly above the threshold triggers: with a threshold of 100, 101
            // waiting messages close the socket and 100 do not.
            if (_ackQueue.Count > _threshold)
            {
                _logger.LogError($"Ably acknowledge queue threshold reached. Queue count: {_ackQueue.Count}, threshold: {_threshold}");
                // Closes only the last transport this connection's factory made, which makes the
                // client reconnect.
                _transportFactory.CloseTransport();
            }
        }

        /// <summary>
        /// Reads a non-public property by reflection; a missing member returns null.
        /// </summary>
        IList GetAckQueue()
        {
            // Get the underlying State from the Realtime object and read its WaitingForAck field
            var state = _realtime.GetType().GetProperty("State", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(_realtime);
            return state?.GetType().GetField("WaitingForAck", BindingFlags.Public | BindingFlags.Instance)?.GetValue(state) as IList;
        }

        public void Dispose()
        {
            _timer?.Dispose();
        }
    }
}
