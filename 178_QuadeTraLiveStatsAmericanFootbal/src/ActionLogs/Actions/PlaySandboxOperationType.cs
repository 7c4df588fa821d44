/*
 * Enumerates sandbox operations on plays, with the default zero meaning None.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public enum PlaySandboxOperationType
    {
        None = 0,
        Replacement = 1,
        Insertion = 2
    }
}
