/*
 * Detects a second running instance by trying to own a named OS mutex, and holds ownership until
 * Dispose. With global set, the Global\ prefix puts the name in the machine-wide namespace on
 * Windows.
 */
using System;
using System.Threading;

namespace QuadeTra.LiveStats.Infrastructure
{
    public class SingleInstanceChecker : IDisposable
    {
        private readonly Mutex _mutex;
        private bool _ownsMutex;

        public SingleInstanceChecker(string name, bool global = false)
        {
            if (global)
            {
                name = "Global\\" + name;
            }

            _mutex = new Mutex(false, name, out _);
        }

        public bool IsTheOnlyInstance(TimeSpan? timeOut = null)
        {
            // A null timeout means waiting up to two seconds before reporting another instance.
            timeOut = timeOut.HasValue ? timeOut.Value : TimeSpan.FromSeconds(2);

            bool acquired;
            try
            {
                acquired = _mutex.WaitOne(timeOut.Value);
            }
            catch (AbandonedMutexException)
            {
                // The previous owner exited without releasing; ownership passes to this thread.
                acquired = true;
            }

            if (!acquired)
            {
                return false;
            }

            _ownsMutex = true;
            return true;
        }
        public void Dispose()
        {
            if (_ownsMutex)
            {
                // ReleaseMutex must run on the thread that acquired the mutex, so Dispose belongs
                // on that thread.
                _mutex.ReleaseMutex();
                _ownsMutex = false;
            }
            _mutex.Dispose();
        }
    }
}
