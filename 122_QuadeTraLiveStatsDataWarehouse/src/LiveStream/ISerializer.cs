using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream;

/// <summary>
/// Live Stream Serializer interface
/// </summary>
public interface ISerializer
{
    /// <summary>
    /// Serializes an object to a Message in Json format
    /// </summary>
    string Serialize(object objectToSerializer);

    /// <summary>
    /// Deserializes an envelope to a Message
    /// </summary>
    MessageBase DeserializeEnvelope(string json);

    /// <summary>
    /// Deserializes a Json string to a Message
    /// </summary>
    MessageBase DeserializeMessage(string json);
}
