namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Errors;

/// <summary>
/// Error kind for the last message processed by the Data Warehouse.
/// </summary>
public enum ErrorKind
{
    /// <summary>
    /// No error encountered (the message received).
    /// </summary>
    Unknown = 0,

    /// <summary>
    /// The stream key supplied with the connection is not a valid value.
    /// </summary>
    InvalidStreamKey = 1,

    /// <summary>
    /// The timestamp value supplied with the connection is too far out to
    /// be valid but the value is greater than the Data Warehouse clock.
    /// </summary>
    InvalidSystemClock = 2,

    /// <summary>
    /// The message id received was not the one expected.
    /// </summary>
    InvalidMessageId = 3,

    /// <summary>
    /// The structure of the message was not what was expected i.e. it was
    /// corrupt or not valid.
    /// </summary>
    InvalidMessageFormat = 4,

    /// <summary>
    /// Timeout error
    /// </summary>
    Timeout = 5
}
