using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Configuration;

/// <summary>
/// Data Contract that encapsulates toggleable features
/// </summary>
[DataContract]
public class FeatureToggle
{
    #region Properties

    /// <summary>
    /// Toggles the Protest Feature
    /// </summary>
    [DataMember(Name = "isProtestEnabled")]
    public required bool IsProtestEnabled { get; set; }

    /// <summary>
    /// Toggles the Medical Assistance Feature
    /// </summary>
    [DataMember(Name = "isMedicalAssistanceEnabled")]
    public required bool IsMedicalAssistanceEnabled { get; set; }

    /// <summary>
    /// Toggles the Challenges Feature
    /// </summary>
    [DataMember(Name = "isChallengeEnabled")]
    public required bool IsChallengeEnabled { get; set; }

    /// <summary>
    /// Toggles the Coin Toss Captain Selection Feature
    /// </summary>
    [DataMember(Name = "isCoinTossCaptainSelectionEnabled")]
    public required bool IsCoinTossCaptainSelectionEnabled { get; set; }

    /// <summary>
    /// Toggles the Print Settings Feature
    /// </summary>
    [DataMember(Name = "isPrintSettingsEnabled")]
    public required bool IsPrintSettingsEnabled { get; set; }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Creates the default set of feature toggles.
    /// </summary>
    /// <returns>Feature Toggle Entity.</returns>
    public static FeatureToggle Default() =>
        new()
        {
            IsCoinTossCaptainSelectionEnabled = false,
            IsChallengeEnabled = true,
            IsMedicalAssistanceEnabled = true,
            IsProtestEnabled = true,
            IsPrintSettingsEnabled = false,
        };

    #endregion Methods
}
