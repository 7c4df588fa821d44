/*
 * Decides whether the user must accept a new licence agreement by comparing a hash of its content
 * with the hash last stored in the settings repository. The constructor pulls the HTML body out
 * for display and hashes the full, unparsed text. Signing stores the new hash. Rejecting stores an
 * empty hash and then runs the exit callback. Each store also records the current UTC time.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.ApplicationSettings;

namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage
{
    public class Eula
    {
        private readonly IApplicationSettingsRepository applicationSettingsRepository;

        private readonly Action exitAction;

        public string NewEulaContent { get; }

        private string LastAgreedHash
        {
            get => applicationSettingsRepository.Get(ApplicationSettingType.LastAgreedEulaHash);
            set
            {
                applicationSettingsRepository.Store(ApplicationSettingType.LastAgreedEulaHash, value);

                applicationSettingsRepository.Store(ApplicationSettingType.LastAgreedEulaDateUtc,
                    DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
            }
        }

        private string NewEulaHash { get; }

        /// <summary>
        /// A hash from GetEulaHash is an integer's text, so it is never empty; after RejectEula
        /// stores an empty hash, agreement is required again.
        /// </summary>
        public bool EulaAgreementRequired => LastAgreedHash != NewEulaHash;

        public Eula(IApplicationSettingsRepository applicationSettingsRepository, string newEulaContent,
            Action exitAction)
        {
            this.applicationSettingsRepository = applicationSettingsRepository;

            this.exitAction = exitAction;

            NewEulaContent = ParseEulaHtmlContent(newEulaContent);

            NewEulaHash = GetEulaHash(newEulaContent);
        }

        public void SignEula()
        {
            LastAgreedHash = NewEulaHash;
        }

        public void RejectEula()
        {
            LastAgreedHash = ""; // Empty

            exitAction();
        }

        /// <summary>
        /// Hashes the raw text, so a change to markup outside the body also counts as a new
        /// agreement.
        /// </summary>
        private static string GetEulaHash(string eula) => eula.GetHashCode().ToString();

        private static string ParseEulaHtmlContent(string html)
        {
            // Singleline lets the dot match newlines, so a multi-line body is captured, and the
            // lazy group stops at the first closing BODY tag in any letter case; with no body
            // element the input is returned unchanged.
            Match m = Regex.Match(html, @"<BODY.*?>(.*?)<\/BODY.*?>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            if (m.Success == false)
            {
                return html;
            }

            return m.Groups[1].Value;
        }
    }
}
