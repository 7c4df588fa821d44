using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    public static class CommandExtensions
    {
        /// <summary>
        /// Converts the signatures model status into the command-layer status with the same name.
        /// Any value other than None, Unapproved or Approved throws.
        /// </summary>
        public static SignatureStatus ToCommandSignatureStatus(this QuadeTra.LiveStats.Signatures.Models.SignatureStatus value)
        {
            switch (value)
            {
                case QuadeTra.LiveStats.Signatures.Models.SignatureStatus.None:
                    return SignatureStatus.None;
                case QuadeTra.LiveStats.Signatures.Models.SignatureStatus.Unapproved:
                    return SignatureStatus.Unapproved;
                case QuadeTra.LiveStats.Signatures.Models.SignatureStatus.Approved:
                    return SignatureStatus.Approved;
            }

            // The offending value is passed along so the exception message shows which status was
            // not mapped.
            throw new ArgumentOutOfRangeException("value", value, null);
        }
    }
}
