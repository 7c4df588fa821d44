using System;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Statuses
{
    /// <summary>
    /// This class is meant to act as a middle man between various service status updates and determine if the user should be notified of the status. 
    /// Caution: When the feed is stopped by the user or some other means we do not produce an error! This could mask a stopped publishing service when the app in unattended.
    /// </summary>
    public class ApplicationErrorStatusTracker
    {
        /// <summary>
        /// Raised only when the combined status flips, not on every update.
        /// </summary>
        public event EventHandler<bool> ErrorStatusChanged;

        private bool publisherFailing;
        private bool feedFailing;
        private bool indicateApplicationError;

        public void UpdateFeedStatus(bool anyFeedFailing)
        {
            feedFailing = anyFeedFailing;
            UpdateApplicationStatus();
        }

        public void UpdatePublisherStatus(bool anyPublisherFailing)
        {
            publisherFailing = anyPublisherFailing;
            UpdateApplicationStatus();
        }

        /// <summary>
        /// The error flag is true while either the feed or the publishers are failing. For example,
        /// if the feed recovers while a publisher still fails, the flag stays true and no event is
        /// raised.
        /// </summary>
        private void UpdateApplicationStatus()
        {
            var previousErrorStatus = indicateApplicationError;

            indicateApplicationError = publisherFailing || feedFailing;

            if (previousErrorStatus != indicateApplicationError)
            {
                RaiseErrorStatusChanged(indicateApplicationError);
            }
        }

        private void RaiseErrorStatusChanged(bool errorStatus)
        {
            ErrorStatusChanged?.Invoke(this, errorStatus);
        }
    }
}
