using System;

using GDTO = QuadeTra.LiveStats.Basketball.DataContracts;
using LS = QuadeTra.LiveStats.LocalStorage;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.Extensions
{
    /// <summary>
    /// A one-to-one mapping of NamesFormat between the data contract and local storage.
    /// </summary>
    static class NamesFormatExtensions
    {
        /// <summary>
        /// Mapping between DataContract enum states and LocalGame enum states 
        /// </summary>
        public static LS.NamesFormat ToLocalGameNamesFormat(this GDTO.NamesFormat value)
        {
            switch (value)
            {
                case GDTO.NamesFormat.Local:
                    return LS.NamesFormat.Local;
                case GDTO.NamesFormat.International:
                    return LS.NamesFormat.International;
            }

            // Values other than Local and International throw.
            throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }

        /// <summary>
        /// Mapping between LocalGame enum states to DataContract enum states 
        /// </summary>
        public static GDTO.NamesFormat ToEventNamesFormat(this LS.NamesFormat value)
        {
            switch (value)
            {
                case LS.NamesFormat.Local:
                    return GDTO.NamesFormat.Local;
                case LS.NamesFormat.International:
                    return GDTO.NamesFormat.International;
            }

            // Values other than Local and International throw.
            throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
}
