/*
 * License snapshot for a report, with its options as name/value pairs.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ErrorReporting.DataContracts;

[DataContract]
public sealed class License
{
    [DataMember(Name = "name")]
    public required string? Name { get; set; }

    [DataMember(Name = "product")]
    public required string? Product { get; set; }

    [DataMember(Name = "sport")]
    public required string? Sport { get; set; }

    [DataMember(Name = "expiryDate")]
    public required DateTime ExpiryDate { get; set; }

    [DataMember(Name = "generationData")]
    public required DateTime GenerationDate { get; set; }

    /// <summary>
    /// Defaults to an empty array, so a license built without options still carries an empty list.
    /// </summary>
    [DataMember(Name = "licenseOptions")]
    public LicenseOption[] LicenseOptions { get; set; } = [];
}
