namespace QuadeTra.LiveStats.DataPlatform.Settings;

/// <summary>
/// Selects the separator used when normalizing schema names.
/// </summary>
public enum SchemaNameNormalizationForm
{
    Underscores,
    Dots,
    /// <summary>The topic name is used as it is.</summary>
    None
}
