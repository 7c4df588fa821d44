/*
 * Signature states; the service stores them by name and reports Pending when nothing is stored.
 */
namespace QuadeTra.LiveStats.Signatures.Models;

public enum SignatureStatus
{
    Pending = 0,
    Signed = 1,
    Absent = 2
}
