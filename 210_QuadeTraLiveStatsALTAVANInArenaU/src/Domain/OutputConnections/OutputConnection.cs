/*
 * Holds the settings of one output target: where and how to publish, which sport it serves,
 * whether it is active and how its file is named. Copy gives an independent duplicate that can be
 * edited on its own.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections
{
    using System;

    public class OutputConnection
    {
        public Guid Id { get; set; }
        public SportType SportType { get; set; }
        public OutputType OutputType { get; set; }
        public string Title { get; set; }
        public bool IsEnabled { get; set; }
        public string Location { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public OutputFormat Format { get; set; }
        public FileNameMode FileNameMode { get; set; }
        public string CustomFileName { get; set; }

        /// <summary>
        /// Copies every property, and all of them are strings, enums, a Guid or a bool, so the copy
        /// shares no mutable state with the original.
        /// </summary>
        public OutputConnection Copy() => new OutputConnection
        {
            Id = this.Id,
            OutputType = this.OutputType,
            IsEnabled = this.IsEnabled,
            Location = this.Location,
            Password = this.Password,
            Title = this.Title,
            User = this.User,
            SportType = this.SportType,
            Format = this.Format,
            FileNameMode = this.FileNameMode,
            CustomFileName = this.CustomFileName
        };
    }
}
