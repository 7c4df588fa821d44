using System;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Processes
{
    /// <summary>
    /// Runs the arguments handler on the thread it needs (for a window, the UI thread).
    /// </summary>
    public interface IArgumentsHandlerInvoker
    {
        void Invoke(Action action);
    }
}
