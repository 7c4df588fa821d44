/*
 * Plain license record; LicenseRepository uses its Key as the storage id when it stores the
 * record.
 */
using System;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.License
{
    public class LicenseEntity
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public string Data { get; set; }
        public bool IsActive { get; set; }
        public DateTime LastUpdatedTimeUtc { get; set; }
    }
}
