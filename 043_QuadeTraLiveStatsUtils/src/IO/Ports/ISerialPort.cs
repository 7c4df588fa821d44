/*
 * Serial port contract combining the byte reader and writer with line settings, a read timeout,
 * open state, open and close, and disposal.
 */
using System;

namespace QuadeTra.LiveStats.Utils.IO.Ports
{
    public interface ISerialPort : IByteReader, IByteWriter, IDisposable
    {
        string PortName { get; set; }
        int BaudRate { get; set; }
        int DataBits { get; set; }
        StopBits StopBits { get; set; }
        Parity Parity { get; set; }
        int ReadTimeout { get; set; }

        bool IsOpen { get; }

        void Open();
        void Close();
    }
}
