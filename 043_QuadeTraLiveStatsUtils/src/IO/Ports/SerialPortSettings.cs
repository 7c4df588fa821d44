namespace QuadeTra.LiveStats.Utils.IO.Ports
{
    /// <summary>
    /// Serial port settings abstraction.
    /// </summary>
    public class SerialPortSettings
    {
        /// <summary>
        /// Gets or sets serial port name.
        /// </summary>
        public string PortName { get; set; }

        /// <summary>
        /// Gets or sets serial port's baud rate.
        /// </summary>
        public int BaudRate { get; set; }

        /// <summary>
        /// Gets or sets serial ports data bits.
        /// </summary>
        public int DataBits { get; set; }

        /// <summary>
        /// Gets or sets serial port parity.
        /// </summary>
        public Parity Parity { get; set; }

        /// <summary>
        /// Gets or sets serial port stop bits.
        /// </summary>
        public StopBits StopBits { get; set; }

        /// <summary>
        /// Consutructs a new instance of the <see cref="SerialPortSettings"/>.
        /// </summary>
        public SerialPortSettings()
        {
            PortName = "";
            BaudRate = 9600;
            DataBits = 8;
            StopBits = StopBits.One;
            Parity = Parity.None;
        }
    }
}
