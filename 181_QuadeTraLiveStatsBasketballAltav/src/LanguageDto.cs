/*
 * Lists the languages a data contract can carry, each serialized as the camel-case string in its
 * EnumMember attribute rather than as its number.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts
{
    /// <summary>
    /// With DataContract on the enum, only members marked EnumMember can be serialized, so a new
    /// member needs its own attribute.
    /// </summary>
    [DataContract]
    public enum LanguageDto
    {
        [EnumMember(Value = "english")] English,
        [EnumMember(Value = "spanish")] Spanish,
        /// <summary>
        /// Regional variants are separate members with their own strings.
        /// </summary>
        [EnumMember(Value = "spanishLatinAmerican")] SpanishLatinAmerican,
        [EnumMember(Value = "portuguese")] Portuguese,
        [EnumMember(Value = "portugueseBrazil")] PortugueseBrazil,
        [EnumMember(Value = "french")]French,
        [EnumMember(Value = "chinese")]Chinese,
        [EnumMember(Value = "italian")]Italian,
        [EnumMember(Value = "german")]German,
        [EnumMember(Value = "polish")]Polish,
        [EnumMember(Value = "lithuanian")]Lithuanian,
        [EnumMember(Value = "hungarian")]Hungarian,
        [EnumMember(Value = "russian")]Russian,
        [EnumMember(Value = "hebrew")]Hebrew,
        [EnumMember(Value = "ukraine")]Ukraine,
    }
}
