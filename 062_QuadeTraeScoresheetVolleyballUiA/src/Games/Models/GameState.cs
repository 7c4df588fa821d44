/*
 * Lifecycle state of a game. ModelTranslator maps the storage states onto these one-to-one by
 * name, and the numbers are fixed from 0 to 4.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;

[DataContract]
public enum GameState
{
    [EnumMember(Value = "notStarted")]
    NotStarted = 0,

    [EnumMember(Value = "setupCompleted")]
    SetupCompleted = 1,

    [EnumMember(Value = "inProgress")]
    InProgress = 2,

    [EnumMember(Value = "finished")]
    Finished = 3,

    [EnumMember(Value = "finalized")]
    Finalized = 4
}
