using System;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Football.Shared
{
    /// <summary>
    /// Where a tracker subscribes to the events of a match.
    /// </summary>
    public interface IEventSource
    {
        void Register<T>(object recipient, Action<T> handler, Func<T, bool> filter) where T : Event;
    }
}
