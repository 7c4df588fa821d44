/*
 * A disposable contract that takes an item along with a per-call Action<T> processor.
 */
using System;

namespace QuadeTra.LiveStats.Utils.Threading
{
    public interface IAsyncProcessor : IDisposable
    {
        void Process<T>(T item, Action<T> processor);
    }
}
