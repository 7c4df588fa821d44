/*
 * Holds the Kafka connection string, which both factories pass on as the bootstrap server list; it
 * defaults to empty.
 */
namespace QuadeTra.LiveStats.RemoteData.Kafka.Models;

public class KafkaConfig
{
    public string ConnectionString { get; set; } = string.Empty;
    
    public KafkaConfig() { }
    
    public KafkaConfig(string connectionString)
    {
        ConnectionString = connectionString;
    }
}
