namespace QuadeTra.LiveStats.Utils.IO.Ports
{
    //Specifies the number of Stopbits used on the SerialPort object.
    public enum StopBits
    {
        //No stop bit is used.
        None = 0,

        // One stop bit is used.
        One = 1,

        //Two stop bits are used.
        Two = 2,

        //One and one-half stop bits are used.
        OnePointFive = 3
    }
}
