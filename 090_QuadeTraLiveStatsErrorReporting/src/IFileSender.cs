using System.IO;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.ErrorReporting
{
    /// <summary>
    /// Contract for sending error report files
    /// </summary>
    public interface IFileSender
    {
        /// <summary>
        /// Name is the object name only; implementations may prepend a base path. Content must stay
        /// open until the task completes.
        /// </summary>
        Task SendFile(string name, Stream content);
    }
}
