using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;

/// <summary>
/// A per-fixture client on top of an ILiveStreamConnection that tracks sent and acknowledged
/// message ids.
/// </summary>
public interface ILiveStreamClient : IDisposable
{
    /// <summary>
    /// Id of the fixture the client is to serve.
    /// </summary>
    string FixtureId { get; }
   
    /// <summary>
    /// Id of the last message sent successfully to the Data Warehouse.
    /// </summary>
    int LastSentMessageId { get; }
    
    /// <summary>
    /// Indicates whether the current connection has been authenticated.
    /// </summary>
    bool Authenticated { get; }
    
    /// <summary>
    /// Id of the last message acknowledged by the Data warehouse.
    /// This is the data successfully uploaded to the DW.
    /// </summary>
    int LastConfirmedMessageId { get; }

    /// <summary>
    /// Initializes new connection and establishes handshake with the DW.
    /// </summary>
    void Connect();

    /// <summary>
    /// Closes the connection and raises Disconnected.
    /// </summary>
    Task Disconnect();

    /// <summary>
    /// Sends any number of provided messages to the data warehouse.
    /// Messages are serialized into a Json format, encapsulated into the "data" data contract, 
    /// serialized again, and sent to the Data Warehouse.
    /// By every message Id to be tracked by the DW, client must always maintain its own id counter, rather than 
    /// reading the StatsEngineGlobals.LiveStreamClient.LastSentMessageId. 
    /// If any messages from the batch fail to get sent, the current connection is terminated and
    /// the client must re-establish connection to resume message sending.
    /// </summary>
    /// <returns>Return true if all messages were sent without any problems.</returns>
    bool SendMessages(params IdMessageBase[] messages);

    /// <summary>
    /// Raised whenever connecting to the Data Warehouse,
    /// handler must return as quickly as possible.
    /// </summary>
    event EventHandler Connecting;

    /// <summary>
    /// Raised when socket connection has been established successfully.
    /// The handlers defined must return rapidly.
    /// </summary>
    event EventHandler Connected;
    
    /// <summary>
    /// Raised whenever Disconnect method is called or the connection is suddenly lost.
    /// The event handlers must process the event arguments quickly.
    /// </summary>
    event EventHandler<DisconnectEventArgs> Disconnected;

    /// <summary>
    /// Raised whenever client receives an appropriate message requesting a message resend,
    /// either for a specific id, or a single batch.
    /// </summary>
    event EventHandler<FixtureMessageEventArgs> MessageResendingRequested;

    /// <summary>
    /// Raised whenever client successfully enqueues a new batch of messages to be sent to the Data Warehouse.
    /// In this case, message Id is the batch Id.
    /// </summary>
    event EventHandler<FixtureMessageEventArgs> OutgoingMessagesQueued;

    /// <summary>
    /// Raised whenever client receives appropriate acknowledgement message from the Datawarehouse.
    /// </summary>
    event EventHandler<FixtureMessageEventArgs> MessageAcknowledged;
}
