/*
 * Contract for the application-level queries and the language update that the UI aggregation layer
 * exposes.
 */
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport.Models;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport;

public interface IApplicationSupportHandler
{
    ApplicationLanguageSettings GetApplicationLanguageSettings();
    /// <summary>
    /// In the implementation shown, a null argument means "leave this language unchanged".
    /// </summary>
    void UpdateApplicationLanguageSettings(LanguageDto? userInterfaceLanguage, LanguageDto? reportsLanguage);
    ApplicationLoadConfig GetApplicationLoadConfig();
    PowerSupplyStatus GetPowerSupplyStatus();
    MachineSpecification GetMachineSpecification();
}
