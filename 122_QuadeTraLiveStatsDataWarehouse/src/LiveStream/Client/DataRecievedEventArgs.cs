/*
 * Wraps one received string as event arguments; the constructor stores it unchecked, null
 * included, and it cannot be reassigned afterwards.
 */
using System;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client
{
    public class DataRecievedEventArgs : EventArgs
    {
        public string Data { get; }

        public DataRecievedEventArgs(string data)
        {
            Data = data;
        }
    }
}
