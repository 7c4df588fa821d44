/*
 * Tracks a test's progress, serialized by the strings below; NotExecuted is 0, the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests
{
    [DataContract]
    public enum TestState
    {
        [EnumMember(Value = "notExecuted")] NotExecuted,
        [EnumMember(Value = "executing")] Executing,
        [EnumMember(Value = "executed")] Executed,
    }
}
