namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball
{
    /// <summary>
    /// Constants shared by the basketball feed code.
    /// </summary>
    public static class BasketballConstants
    {
        /// <summary>
        /// We are stuck with this default, due to the fact that conduit file names aren't 
        /// configurable after they're deployed.  
        /// </summary>
        public const string DefaultFileNamePrefix = "bbgame";
    }

}
