/*
 * Service-level publishing surface: Publish takes a StandardizedMessage synchronously, while
 * changes in connection status and publishing progress are reported through separate events.
 */
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Models.Arguments;

namespace QuadeTra.LiveStats.DataPlatform.Publishers;

public interface IDataPlatformPublisherService
{
    event EventHandler<ConnectionStatusEventArgs> PublisherStatusChanged;
    event EventHandler<PublisherProgressEventArgs> PublisherProgressChanged;

    void Publish(StandardizedMessage message);
}
