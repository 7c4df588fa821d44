namespace QuadeTra.eScoresheet.Volleyball.Prematch {
    using System.Resources;

    /// <summary>
    ///   A strongly-typed resource class for the strings in Resources.resx (written from the callers in PrematchService).
    /// </summary>
    internal class Resources {

        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager =>
            resourceMan ??= new ResourceManager("QuadeTra.eScoresheet.Volleyball.Prematch.Resources", typeof(Resources).Assembly);

        /// <summary>
        ///   Looks up a localized string similar to Prematch data could not be retrieved for Game &apos;{0}&apos;.
        /// </summary>
        internal static string Error_CouldNotGetDataFromPrematchForGame => ResourceManager.GetString("Error_CouldNotGetDataFromPrematchForGame");

        /// <summary>
        ///   Looks up a localized string similar to Prematch data could not be retrieved for Game &apos;{0}&apos; because of a timeout.
        /// </summary>
        internal static string Error_CouldNotGetDataFromPrematchForGameTimeout => ResourceManager.GetString("Error_CouldNotGetDataFromPrematchForGameTimeout");
    }
}
