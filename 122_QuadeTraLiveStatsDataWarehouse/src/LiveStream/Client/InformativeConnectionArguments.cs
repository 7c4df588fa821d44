/*
 * Optional client details, sent as connection parameters only when non-empty.
 */
namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;

public sealed class InformativeConnectionArguments
{
    public string? ApplicationVersion { get; init; }
    
    public string? MachineName { get; init; }
}
