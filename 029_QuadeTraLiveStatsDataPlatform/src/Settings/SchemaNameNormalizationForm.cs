namespace QuadeTra.LiveStats.DataPlatform.Settings;

/// <summary>
/// Selects the separator used when normalizing schema names.
/// </summary>
public enum SchemaNameNormalizationForm
{
    Underscores,
    Dots
}
