using System;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Processes
{
    /// <summary>
    /// Settings of SingleInstanceManager. Name identifies the application for this user.
    /// </summary>
    public class SingleInstanceManagerSetup
    {
        public SingleInstanceManagerSetup(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// Called in the running instance with the arguments of a later launch.
        /// </summary>
        public Action<string[]> ArgumentsHandler { get; set; }

        public IArgumentsHandlerInvoker ArgumentsHandlerInvoker { get; set; }

        /// <summary>
        /// Called in a later launch when its arguments could not be handed to the running
        /// instance.
        /// </summary>
        public Action<Exception> DeliveryFailureNotification { get; set; }
    }
}
