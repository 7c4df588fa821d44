#nullable enable

using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.PreMatchTests;

/// <summary>
/// Base contract for one check's result. The serialized names are fixed by DataMember, so renaming
/// a property does not change the wire format.
/// </summary>
[DataContract]
public class Test
{
    #region Properties

    ///<summary> Gets or sets the type of the test.</summary>
    [DataMember(IsRequired = true, Name = "type")]
    public TestType Type { get; set; }

    ///<summary> Gets or sets the current execution state of the test.</summary>
    [DataMember(IsRequired = true, Name = "state")]
    public TestState State { get; set; }

    ///<summary> Gets or sets the test's result data.</summary>
    [DataMember(IsRequired = false, Name = "data")]
    public string? Data { get; set; }

    ///<summary> Gets or sets the current success state of the test.</summary>
    [DataMember(IsRequired = true, Name = "passed")]
    public bool Passed { get; set; }

    ///<summary> Gets or sets a set of extra values.</summary>
    [DataMember(IsRequired = true, Name = "values")]
    public Dictionary<string, string> Values { get; set; } = null!;

    #endregion
}
