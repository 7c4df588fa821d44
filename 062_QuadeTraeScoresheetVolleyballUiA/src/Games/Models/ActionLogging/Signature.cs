using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

/// <summary>
/// Data about the signature made by a team captain or an official.
/// </summary>
[DataContract]
public class Signature
{
    /// <summary>
    /// Agreeing with the decision recorded or disagreeing.
    /// </summary>
    [DataMember(Name="type")]
    public SignatureType Type { get; set; }

    /// <summary>
    /// Data URL on the image capturing the signature itself.
    /// </summary>
    [DataMember(Name="dataUrl")]
    public string DataUrl { get; set; }

    /// <summary>
    /// Whether or not this signature is ignored.
    /// </summary>
    [DataMember(Name="isIgnored")]
    public bool IsIgnored { get; set; }
}
