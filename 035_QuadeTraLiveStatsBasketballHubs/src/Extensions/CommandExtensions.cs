/*
 * Converts a signature status from the signatures model into the command-layer SignatureStatus
 * through a one-to-one switch over the three members Pending, Absent and Signed.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    public static class CommandExtensions
    {
        public static SignatureStatus ToCommandSignatureStatus(this QuadeTra.LiveStats.Signatures.Models.SignatureStatus value)
        {
            switch (value)
            {
                case QuadeTra.LiveStats.Signatures.Models.SignatureStatus.Pending:
                    return SignatureStatus.Pending;
                case QuadeTra.LiveStats.Signatures.Models.SignatureStatus.Absent:
                    return SignatureStatus.Absent;
                case QuadeTra.LiveStats.Signatures.Models.SignatureStatus.Signed:
                    return SignatureStatus.Signed;
            }

            // Any other value, such as an undefined integer cast, throws with both the parameter
            // name and the value attached.
            throw new ArgumentOutOfRangeException("value", value, null);
        }
    }
}
