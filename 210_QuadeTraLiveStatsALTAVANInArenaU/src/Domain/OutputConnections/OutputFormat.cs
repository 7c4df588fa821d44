/*
 * Output formats; IPublishingService.Publish takes content keyed by these.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections
{
    public enum OutputFormat
    {
        Xml,
        Serial,
        Pak
    }
}
