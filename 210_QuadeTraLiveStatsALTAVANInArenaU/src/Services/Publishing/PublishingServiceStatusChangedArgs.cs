/*
 * Carries a snapshot of the publishing service's state for StatusChanged: whether it is running,
 * how many publishers are running or failing, and how many connections are disabled.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing
{
    using System;

    public class PublishingServiceStatusChangedArgs : EventArgs
    {
        public bool IsRunning { get; }
        public int Running { get; }
        public int Failing { get; }
        public int Disabled { get; }

        public PublishingServiceStatusChangedArgs(bool isRunning, int running, int failing, int disabled)
        {
            this.IsRunning = isRunning;
            this.Running = running;
            this.Failing = failing;
            this.Disabled = disabled;
        }
    }
}
