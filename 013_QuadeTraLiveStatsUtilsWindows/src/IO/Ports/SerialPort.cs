/*
 * Wraps System.IO.Ports.SerialPort behind the library's serial port, byte reader and byte writer
 * interfaces. Settings pass straight through to the native port. Read and Write check that the
 * port is open and the range is valid before delegating, and a read timeout becomes a return of
 * zero. Open must be called before Read or Write, and Dispose closes an open port and releases the
 * native one.
 */
using System;

namespace QuadeTra.LiveStats.Utils.Windows.IO.Ports
{
    using QuadeTra.LiveStats.Utils.IO;
    using QuadeTra.LiveStats.Utils.IO.Ports;

    public class SerialPort : ISerialPort, IByteReader, IByteWriter, IDisposable
    {
        /// <summary>
        /// The single native port owned by this wrapper; every property and call forwards to it,
        /// and Dispose releases it.
        /// </summary>
        private readonly System.IO.Ports.SerialPort nativePort;
        /// <summary>
        /// Set in Dispose so that repeated calls do nothing.
        /// </summary>
        private bool disposed;

        public SerialPort()
        {
            this.nativePort = new System.IO.Ports.SerialPort();
        }

        public string PortName
        {
            get { return this.nativePort.PortName; }
            set { this.nativePort.PortName = value; }
        }

        public int BaudRate
        {
            get { return this.nativePort.BaudRate; }
            set { this.nativePort.BaudRate = value; }
        }

        public int DataBits
        {
            get { return this.nativePort.DataBits; }
            set { this.nativePort.DataBits = value; }
        }

        public StopBits StopBits
        {
            // Converts by numeric value, so each library StopBits member must carry the same
            // number as its System.IO.Ports counterpart; the same holds for Parity.
            get { return (StopBits)this.nativePort.StopBits; }
            set { this.nativePort.StopBits = (System.IO.Ports.StopBits)value; }
        }

        public Parity Parity
        {
            get { return (Parity)this.nativePort.Parity; }
            set { this.nativePort.Parity = (System.IO.Ports.Parity)value; }
        }

        public int ReadTimeout
        {
            get { return this.nativePort.ReadTimeout; }
            set { this.nativePort.ReadTimeout = value; }
        }

        public bool IsOpen
        {
            get { return this.nativePort.IsOpen; }
        }

        public void Open()
        {
            this.nativePort.Open();
        }

        public void Close()
        {
            this.nativePort.Close();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException("Serial Port is not open.");
            }

            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            // Offset must index an existing element, so an empty buffer is rejected here even when
            // count is zero.
            if (offset < 0 || offset >= buffer.Length)
            {
                throw new ArgumentOutOfRangeException("offset");
            }

            // Example: an 8-byte buffer with offset 6 and count 3 gives 9 > 8 and throws.
            if (offset + count > buffer.Length)
            {
                throw new ArgumentException("Specified offset and count would exceed buffer size.");
            }

            try
            {
                // Waits for up to ReadTimeout and returns how many bytes arrived, which may be
                // fewer than count.
                return this.nativePort.Read(buffer, offset, count);
            }
            catch (System.TimeoutException)
            {
                // .NET's SerialPort.Read times out if
                // there is no data to read. This caused issues
                // with being able to tell the difference
                // between good and bad connections.
                return 0;
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (!this.IsOpen)
            {
                throw new InvalidOperationException("Serial Port is not open.");
            }

            if (buffer == null)
            {
                throw new ArgumentNullException("buffer");
            }

            if (offset < 0 || offset >= buffer.Length)
            {
                throw new ArgumentOutOfRangeException("offset");
            }

            if (offset + count > buffer.Length)
            {
                throw new ArgumentException("Specified offset and count would exceed buffer size.");
            }

            // Write applies the same checks as Read, but exceptions from the native write,
            // timeouts included, reach the caller.
            this.nativePort.Write(buffer, offset, count);
        }

        public void Dispose()
        {
            if (this.disposed)
            {
                return;
            }

            try
            {
                if (this.IsOpen)
                {
                    this.Close();
                }

                this.nativePort.Dispose();
            }
            finally
            {
                // Set in finally so that a failure while closing still marks the wrapper disposed,
                // and a later call returns at once.
                this.disposed = true;
            }
        }
    }
}
