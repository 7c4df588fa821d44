/*
 * Abstract base that each settings type derives from; the settings service's generic methods
 * require it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations
{
    [DataContract]
    public abstract class ConfigurationBase
    {
        protected ConfigurationBase()
        {
        }
    }
}
