namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client
{
    /// <summary>
    /// Event arguments for Antara client
    /// </summary>
    public sealed class DataReceivedEventArgs : EventArgs
    {
        public string Data { get; }

        public DataReceivedEventArgs(string data)
        {
            Data = data;
        }
    }
}
