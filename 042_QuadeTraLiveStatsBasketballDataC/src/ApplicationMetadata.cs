/*
 * Declares the contract an application exposes for its identity, product group, version, upgrade
 * code and languages, together with an enum that tells the FIBA and ALTAVAN editions apart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.DataContracts
{
    public enum ApplicationType
    {
        /// <summary>
        /// Each value carries a dotted text in a Description attribute, separate from its member
        /// name.
        /// </summary>
        [Description("LiveStats.FIBA")] 
        Fiba,
        [Description("LiveStats.ALTAVAN")] 
        Altavan
    }

    public interface IApplicationMetadata
    {
        string ApplicationId { get; }
        string ApplicationDisplayName { get; }
        string ProductGroup { get; }
        VersionInformation VersionInfo { get; }
        Guid UpgradeCode { get; }
        LanguageDto DefaultLanguage { get; }
        LanguageDto[] SupportedUserInterfaceLanguages { get; }
        LanguageDto[] SupportedReportingLanguages { get; }
        IReadOnlyDictionary<LanguageDto, string> LanguageMap { get; }
        ApplicationType ApplicationType { get; }
    }
}
