/*
 * Exposes the current EULA text and whether agreement is required, refreshes the text, and records
 * acceptance or rejection.
 */
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Eula.Interfaces
{
    public interface IEulaService
    {
        string EulaContent { get; }
        bool EulaAgreementRequired { get; }
        Task CheckAndUpdateEulaContent();
        void SignEula();
        void RejectEula();
    }
}
