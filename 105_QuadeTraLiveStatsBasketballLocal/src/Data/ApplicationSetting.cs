/*
 * Key–value row for one application setting, with Key unique.
 */
using SQLite;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite.Data
{
    class ApplicationSetting
    {
        [PrimaryKey]
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
