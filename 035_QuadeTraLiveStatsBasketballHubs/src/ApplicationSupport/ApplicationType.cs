namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;

/// <summary>
/// The numeric values are part of the client contract, so existing numbers must not be changed.
/// </summary>
public enum ApplicationType
{
    /// <summary>
    /// FIBA Basketball application.
    /// </summary>
    Fiba = 0,

    /// <summary>
    /// ALTAVAN Basketball applicaton.
    /// </summary>
    Altavan = 1
}
