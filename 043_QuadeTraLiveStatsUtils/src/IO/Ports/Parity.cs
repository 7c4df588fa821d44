namespace QuadeTra.LiveStats.Utils.IO.Ports
{
    // Specifies the parity setting for a SerialPort object.
    public enum Parity
    {
        //No Parity bit is sent. This is the default.
        None = 0,

        /// <summary>
        /// The parity bit is set so that the count of set bits is odd.
        /// </summary>
        Odd = 1,

        /// <summary>
        /// The parity bit is set so that the count of set bits is even.
        /// </summary>
        Even = 2,

        // The Parity bit is sent and always set to one.
        Mark = 3,

        //The Parity bit is sent and always set to zero.
        Space = 4
    }
}
