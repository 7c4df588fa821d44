/*
 * Pairs a language identifier with its culture name string; both are required when this data
 * contract is deserialized.
 */
using QuadeTra.LiveStats.DataContracts;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ApplicationSupport;

[DataContract]
public class Language
{
    [DataMember(IsRequired = true, Name = "id")]
    public LanguageDto Id { get; set; }

    [DataMember(IsRequired = true, Name = "cultureName")]
    public string CultureName { get; set; }
}
