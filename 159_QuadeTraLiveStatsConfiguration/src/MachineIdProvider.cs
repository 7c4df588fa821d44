/*
 * Derives a stable identifier from machine name plus user name. It hashes them with SHA-256 and
 * formats the first 16 bytes as a GUID string.
 */
using System.Security.Cryptography;
using System.Text;

namespace QuadeTra.LiveStats.Configuration;

public sealed class MachineIdProvider : IMachineIdProvider
{
    public string GetMachineId()
    {
        var machineIdMaterial = Environment.MachineName + Environment.UserName;
        var machineIdMaterialInBytes = Encoding.UTF8.GetBytes(machineIdMaterial);
        var hashedInputBytes = SHA256.Create().ComputeHash(machineIdMaterialInBytes);
        // Keeps 16 of the 32 hash bytes, the exact length the Guid constructor accepts.
        Array.Resize(ref hashedInputBytes, 16);
        var machineId = new Guid(hashedInputBytes);
        return machineId.ToString();
    }
}
