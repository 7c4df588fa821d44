/*
 * Holds the user-selectable interface and report languages and moves them to and from a
 * configuration store under their property names.
 */
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Configuration;

public class GlobalConfiguration
{
    public LanguageDto UiLanguage { get; set; }

    public LanguageDto ReportsLanguage { get; set; }

    internal void Save(IConfigurationWriter writer)
    {
        writer.WriteValue(nameof(UiLanguage), UiLanguage);
        writer.WriteValue(nameof(ReportsLanguage), ReportsLanguage);
    }

    internal void Load(IConfigurationReader reader)
    {
        // The current values serve as defaults, so a key missing from the store leaves that
        // property as it was.
        UiLanguage = reader.GetValueOrDefault(nameof(UiLanguage), UiLanguage);
        ReportsLanguage = reader.GetValueOrDefault(nameof(ReportsLanguage), ReportsLanguage);
    }
}
