using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.PreMatchTests;

/// <summary>
/// State names are serialized by name. NotExecuted is the default value of the type.
/// </summary>
[DataContract]
public enum TestState
{
    ///<summary> Indicate that no attempt to execute a task has been made.</summary>
    [EnumMember]
    NotExecuted,

    ///<summary> Indicates that the task is currently running.</summary>
    [EnumMember]
    Executing,

    ///<summary> Indicates that the task has been executed.</summary>
    [EnumMember]
    Executed,
}
