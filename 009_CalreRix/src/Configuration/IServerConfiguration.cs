/*
 * Connection settings contract. The two timeouts are get-only, so implementations fix them
 * themselves, while every other setting stays writable.
 */
namespace CalreRix.Configuration
{
    public interface IServerConfiguration
    {
        string Server { get; set; }
        CommandType Command { get; set; }
        int Bot { get; set; }
        int DataStreamDelay { get; set; }
        int RetryConnectionDelay { get; set; }
        int Channel { get; set; }
        int Port { get; set; }

        int ReadTimeOut { get; }
        int WriteTimeOut { get; }

        bool EmulateStartStopSignal { get; set; }
    }
}
