namespace QuadeTra.LiveStats.Prematch.Contracts.V1;

/// <summary>Defines the constants related to the Prematch API.</summary>
public static class PrematchConstants
{
    /// <summary>Defines the image related constants.</summary>
    public static class Image
    {
        /// <summary>Defines the constant for the Image Type Header.</summary>
        public const string HeaderType = "HEADER";

        /// <summary>Defines the constant for the Image Type Footer.</summary>
        public const string FooterType = "FOOTER";

        /// <summary>Defines the constant for the Image Type Logo.</summary>
        public const string LogoType = "LOGO";
    }
}
