/*
 * Declares the two publish modes, Http and Raw, as a plain enum.
 */
namespace QuadeTra.LiveStats.DataWarehouse.LiveStream;

public enum PublishMode
{
    /// <summary>
    /// Value 0, so an unset PublishMode field defaults to Http.
    /// </summary>
    Http,

    Raw
}
