/*
 * Supplies the version block: an eight-character header and the fixed version character '1'.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models
{
    public class Version
    {
        public string Header => "VERSION ";

        public char VersionNumber => '1';
    }
}
