/*
 * Describes one output target: where and how published files go, for which sport, in what format
 * and under what file name, plus an enabled flag.
 */
using System;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output
{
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
        /// Copies every property one by one; a property added to the class must be added here too,
        /// or the repository's stored and returned copies will drop it.
        /// </summary>
        public OutputConnection Copy()
        {
            return new OutputConnection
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
}
