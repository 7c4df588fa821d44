/*
 * Event argument carrying one received text payload, set once in the constructor and read-only
 * afterwards.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Client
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
