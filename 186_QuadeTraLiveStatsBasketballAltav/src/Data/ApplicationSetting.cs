/*
 * SQLite row for one setting; Key is its primary key, Value the text.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite.Data
{
    using SQLite;

    internal class ApplicationSetting
    {
        [PrimaryKey]
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
