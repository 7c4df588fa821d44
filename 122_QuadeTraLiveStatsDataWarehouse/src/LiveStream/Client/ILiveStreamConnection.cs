namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;

/// <summary>
/// Interface providing connection services.
/// </summary>
public interface ILiveStreamConnection
{
    /// <summary>
    /// Indicates whether live stream connection is being managed by reconnection task.
    /// </summary>
    bool IsStarted { get; }

    /// <summary>
    /// Indicates whether live stream connection is currently active.
    /// </summary>
    bool IsConnected { get; }

    /// <summary>
    /// Service provider name to resolve IP address for.
    /// </summary>
    string ServiceAddress { get; }

    /// <summary>
    /// Port number or service name. Live stream connection is established based on this property.
    /// Right now, there is only one service available - the Data Warehouse.
    /// </summary>
    int PortNumber { get; set; }

    /// <summary>
    /// Raised when socket connection is being established.
    /// The handlers defined must return rapidly.
    /// </summary>
    event EventHandler<EventArgs> Connecting;
    
    /// <summary>
    /// Raised when socket connection gets connected.
    /// The handlers defined must return rapidly.
    /// </summary>
    event EventHandler<EventArgs> Connected;
    
    /// <summary>
    /// Raised when socket connection is about to be closed.
    /// The handlers defined must return rapidly.
    /// </summary>
    event EventHandler<DisconnectEventArgs> Disconnecting;

    /// <summary>
    /// Raised when disconnection is called.
    /// The handlers defined must return rapidly.
    /// </summary>
    event EventHandler<DisconnectEventArgs> Disconnected;

    /// <summary>
    /// Raised when socket connection got data received.
    /// The event handlers must finish quickly to keep receiving subsequent data.
    /// </summary>
    event EventHandler<DataReceivedEventArgs> DataReceived;

    /// <summary>
    /// Starts live stream connection monitoring and establishes the connection.
    /// </summary>
    void Start();

    /// <summary>
    /// Stops live stream connection monitoring and closes the connection.
    /// </summary>
    Task StopAsync(bool isError = false, string message = null);

    /// <summary>
    /// Disconnects from live stream. Wait until lock is released.
    /// It does NOT turn off reconnection task.
    /// </summary>
    /// <param name="isError">Indicates whether disconnect is caused by error or user requested disconnect.</param>
    /// <param name="message">Related message (if any).</param>
    void Disconnect(bool isError = false, string message = null);

    /// <summary>
    /// Sends data to the data warehouse.
    /// </summary>
    void Send(string data);
}
