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
                case GDTO.NamesFormat.Package:
                    return LS.NamesFormat.Package;
                case GDTO.NamesFormat.Unpackaged:
                    return LS.NamesFormat.Unpackaged;
            }

            // Values other than Package and Unpackaged throw.
            throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }

        /// <summary>
        /// Mapping between LocalGame enum states to DataContract enum states 
        /// </summary>
        public static GDTO.NamesFormat ToEventNamesFormat(this LS.NamesFormat value)
        {
            switch (value)
            {
                case LS.NamesFormat.Package:
                    return GDTO.NamesFormat.Package;
                case LS.NamesFormat.Unpackaged:
                    return GDTO.NamesFormat.Unpackaged;
            }

            // Values other than Package and Unpackaged throw.
            throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
}
