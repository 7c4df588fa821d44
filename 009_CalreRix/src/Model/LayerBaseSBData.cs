/*
 * Adds four one-character fields at indexes 98 to 101 of the SBData record, read and written
 * through the same inherited fixed-range helpers, for derived records such as TennisSBData.
 */
namespace CalreRix.Model
{
    public class LayerBaseSBData : SBData
    {
        public string Layer
        {
            get { return GetStringFromPositions(98, 98); }
            set { InsertSBData(value, 98, 98); }
        }

        public string CommandType
        {
            get { return GetStringFromPositions(99, 99); }
            set { InsertSBData(value, 99, 99); }
        }

        public string AdCmd
        {
            get { return GetStringFromPositions(100, 100); }
            set { InsertSBData(value, 100, 100); }
        }

        public string AdNumber
        {
            get { return GetStringFromPositions(101, 101); }
            set { InsertSBData(value, 101, 101); }
        }
    }
}
