/*
 * Serializable data-contract enum of the paper sizes available for reports.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.ReportsSettings
{
    [DataContract]
    public enum PaperKind
    {
        /// <summary>
        /// Members carry explicit, non-sequential numbers, so adding or reordering members leaves
        /// each existing value unchanged.
        /// </summary>
        [EnumMember]
        Letter = 1,
        [EnumMember]
        A2 = 66,
        [EnumMember]
        A3 = 8,
        [EnumMember]
        A4 = 9,
        [EnumMember]
        A5 = 11,
        [EnumMember]
        A6 = 70,
    }
}
