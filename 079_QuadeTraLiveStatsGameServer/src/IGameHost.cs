/*
 * Game service that is started explicitly and released by Dispose.
 */
using System;


namespace QuadeTra.LiveStats.GameServer
{
    public interface IGameHost : IDisposable
    {
        void Start();
    }
}
