using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    /// <summary>
    /// How the statistician enters data; empty maps to Unspecified.
    /// </summary>
    [DataContract]
    public enum StatisticianType
    {
        [EnumMember(Value = "")]
        Unspecified,

        /*
         * Default Type. Statistician inputs events / stats using a Note Taker
         * or some other software app
         */
        [EnumMember(Value = "OPERATOR")]
        Operator,

        /*
         * Statistician announces events which are captured and inputted
         * by an independent third party ( aka operator)
         */
        [EnumMember(Value = "CALLER")]
        Caller
    }
}
