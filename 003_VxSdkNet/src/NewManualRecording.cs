/*
 * Mutable holder for a manual recording request: a data source id plus pre-record and post-record
 * amounts as ints. The amounts are stored without range checks, so 0 and negative values are kept
 * as given.
 */
namespace VxSdkNet
{
    public class NewManualRecording
    {
        private string _dataSourceId;
        public string DataSourceId
        {
            get
            {
                return _dataSourceId;
            }
            set
            {
                _dataSourceId = value;
            }
        }

        private int _postRecord;
        public int PostRecord
        {
            get
            {
                return _postRecord;
            }
            set
            {
                _postRecord = value;
            }
        }

        private int _preRecord;
        public int PreRecord
        {
            get
            {
                return _preRecord;
            }
            set
            {
                _preRecord = value;
            }
        }
    }
}
