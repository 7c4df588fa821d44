/*
 * Declares services for a machine identifier, for setting interface and report resource cultures
 * from a language, and for the global configuration with its last modification time and a save
 * that returns a bool.
 */
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Configuration
{
    using Application;

    public interface IMachineIdProvider
    {
        string GetMachineId();
    }

    public interface IResourceCultureManager
    {
        void SetResourceCulture(LanguageDto language);
        void SetReportsResourceCulture(LanguageDto language);
    }

    public interface IGlobalConfigurationManager
    {
        DateTime? LastConfigModificationDateUtc { get; }
        GlobalConfiguration Configuration { get; }
        bool SaveConfig();
    }
}
