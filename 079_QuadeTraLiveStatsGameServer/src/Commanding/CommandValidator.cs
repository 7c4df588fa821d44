using System.ComponentModel.DataAnnotations;
using System.Linq;
using QuadeTra.LiveStats.DataContracts.Commands;


namespace QuadeTra.LiveStats.GameServer.Commanding
{
    public static class CommandValidator
    {
        /// <summary>
        /// Checks all DataAnnotations attributes on the command's own properties only, because
        /// validateAllProperties is true. An empty array means the command is valid.
        /// </summary>
        public static string[] ValidateCommand(Command command)
        {
            var results = new System.Collections.Generic.List<ValidationResult>();
            Validator.TryValidateObject(command, new ValidationContext(command), results, true);
            return results.Select(x => x.ErrorMessage).ToArray();
        }
    }
}
