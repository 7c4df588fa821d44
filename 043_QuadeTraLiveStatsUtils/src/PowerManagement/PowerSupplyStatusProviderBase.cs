using System;
using QuadeTra.LiveStats.Utils.Scheduling;

namespace QuadeTra.LiveStats.Utils.PowerManagement
{
    /// <summary>
    ///     An abstract base provider for the power supply status. Periodically gets the status using the
    ///     specified query interval.
    /// </summary>
    public abstract class PowerSupplyStatusProviderBase : IPowerSupplyStatusProvider, IDisposable
    {
        private IntervalAction statusQueryTask;
        #region Implementation of IPowerSupplyStatusProvider

        /// <summary>
        ///     Gets the current power supply status.
        /// </summary>
        public PowerSupplyStatus Status { get; private set; }

        /// <summary>
        ///     Occurs when the power supply status has changed.
        /// </summary>
        public event EventHandler<PowerSupplyStatusChangedEventArgs> PowerSupplyStatusChanged;

        #endregion

        protected PowerSupplyStatusProviderBase(TimeSpan queryInterval)
        {
            // Zero is rejected too, despite the message.
            if (queryInterval <= TimeSpan.Zero)
            {
                throw new InvalidOperationException("Negative quering interval is not supported");
            }

            // Calls the abstract QueryStatus from the base constructor, before derived
            // constructors have run; derived fields set there are not yet initialised. Status
            // starts null, so a non-null first result raises the event, typically with no
            // subscribers yet.
            DoStatusQuery();
            statusQueryTask = IntervalAction.StartNew(queryInterval, DoStatusQuery);
        }

        /// <summary>
        ///     Queries the power supply status.
        /// </summary>
        protected abstract PowerSupplyStatus QueryStatus();

        #region IDisposable implementation

        public void Dispose()
        {
            this.StopStatusQuery();
        }

        protected void StopStatusQuery()
        {
            statusQueryTask?.Dispose();
            statusQueryTask = null;
        }

        #endregion

        private void DoStatusQuery()
        {
            var newStatus = this.QueryStatus();
            if (newStatus != Status)
            {
                Status = newStatus;
                this.PowerSupplyStatusChanged?.Invoke(this, new PowerSupplyStatusChangedEventArgs(newStatus));
            }
        }
    }
}
