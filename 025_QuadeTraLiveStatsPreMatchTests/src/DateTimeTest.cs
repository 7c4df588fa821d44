#nullable enable

using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.PreMatchTests;

/// <summary>
/// Only members marked with DataMember are part of a data contract. The two time properties here
/// carry that mark.
/// </summary>
[DataContract]
public sealed class DateTimeTest : Test
{
    #region Properties

    ///<summary> Gets or sets the value of the stats engine time that was compared against the local time.</summary>
    [DataMember(IsRequired = false, Name = "statsEngineTime")]
    public DateTime? StatsEngineTime { get; set; }

    ///<summary> Gets or sets the value of the actual local time that was compared against the stats engine time.</summary>
    [DataMember(IsRequired = false, Name = "localTime")]
    public DateTime? LocalTime { get; set; }

    #endregion
}
