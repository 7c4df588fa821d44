/*
 * Event data for a deleted action; it adds only the shared action fields.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;

public class ActionDeletedEventArgs : ActionEventArgsBase;
