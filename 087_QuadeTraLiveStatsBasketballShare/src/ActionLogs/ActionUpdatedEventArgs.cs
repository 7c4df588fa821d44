/*
 * Event data for an updated action; only the shared action fields.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;

public class ActionUpdatedEventArgs : ActionEventArgsBase;
