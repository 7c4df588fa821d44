/*
 * Two encryption choices with fixed explicit numbers; None is 0, the default value.
 */
namespace CalreRix.Commands
{
    public enum EncryptionType
    {
        None = 0,
        MD5 = 1
    }
}
