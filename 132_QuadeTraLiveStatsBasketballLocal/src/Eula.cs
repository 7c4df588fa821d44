/*
 * Decides whether the user must accept a licence text by comparing its hash with the hash stored
 * in application settings at the last agreement. Signing stores the new hash; rejecting clears it
 * and then runs the supplied exit action. Only the HTML body is shown, but the hash covers the
 * full text.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using QuadeTra.LiveStats.Basketball.LocalStorage.ApplicationSettings;

namespace QuadeTra.LiveStats.Basketball.LocalStorage
{
    public class Eula
    {
        private readonly IApplicationSettingsRepository applicationSettingsRepository;
        private readonly Action exitAction;

        public string NewEulaContent { get; }

        private string LastAgreedHash
        {
            // With nothing stored, the empty default never equals a hash string, so agreement is
            // required.
            get => applicationSettingsRepository.Get(ApplicationSettingType.LastAgreedEulaHash, "");
            set
            {
                applicationSettingsRepository.Store(ApplicationSettingType.LastAgreedEulaHash, value);
                // Every write, including the clear on rejection, also records the current UTC time
                // in invariant format.
                applicationSettingsRepository.Store(ApplicationSettingType.LastAgreedEulaDateUtc, DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));                
            }
        }

        private string NewEulaHash { get; }
        public bool EulaAgreementRequired => LastAgreedHash != NewEulaHash;

        public Eula(IApplicationSettingsRepository applicationSettingsRepository, string newEulaContent, Action exitAction)
        {
            this.applicationSettingsRepository = applicationSettingsRepository;
            this.exitAction = exitAction;
            NewEulaContent = ParseEulaHtmlContent(newEulaContent);
            // Hashes the raw input rather than the extracted body, so changes outside the body
            // also require agreement.
            NewEulaHash = GetEulaHash(newEulaContent);
        }

        public void SignEula()
        {
            LastAgreedHash = NewEulaHash;
        }

        public void RejectEula()
        {
            // Cleared before exiting, so agreement is required again.
            LastAgreedHash = "";       
            exitAction.Invoke();
        }

        private static string GetEulaHash(string eula)
        {
            return eula.GetHashCode().ToString();
        }

        private static string ParseEulaHtmlContent(string html)
        {
            // Lazy, case-insensitive and spanning lines, this captures the text between the first
            // BODY opening tag and the next closing tag; without a match the whole input is
            // returned.
            var match = Regex.Match(html, @"<BODY.*?>(.*?)<\/BODY.*?>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!match.Success)
            {
                return html;
            }

            return match.Groups[1].Value;
        }
    }
}
