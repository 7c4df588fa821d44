/*
 * Supplies the built-in EULA HTML and extracts the body markup from any HTML page.
 */
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Eula.Interfaces
{
    public interface IDefaultEulaProvider
    {
        Task<string> GetContentAsync();
        string GetBodyContent(string html);
    }
}
