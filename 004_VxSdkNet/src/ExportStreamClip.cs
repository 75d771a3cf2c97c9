/*
 * Copies one export stream clip from a native SDK struct into managed fields, then exposes each
 * field as a read-write property. All values are read once, in the constructor. The pointer is not
 * kept, so later property sets change only this managed copy.
 */
using System;

namespace VxSdkNet
{
    public class ExportStreamClip
    {
        private string _audioDataSourceId;
        private string _audioUrl;
        private DateTime _endTime;
        private DataInterface.RenderTypes _renderType;
        private DateTime _startTime;
        private string _videoDataSourceId;
        private string _videoUrl;

        /// <summary>
        /// Reads the struct at fixed byte offsets. The strings at 0, 1024, 2176 and 3200 each get
        /// 1024 bytes, and the timestamps at 2048 and 2112 get 64 bytes each. The pointer must
        /// reference a live, fully laid-out struct.
        /// </summary>
        public unsafe ExportStreamClip(VxSdk.VxExportStreamClip* vxExportStreamClip)
        {
            _audioDataSourceId = SdkDataTypes.ReadString((sbyte*)vxExportStreamClip);
            _audioUrl = SdkDataTypes.ReadString((sbyte*)vxExportStreamClip + 1024);
            _endTime = SdkDataTypes.ReadDateTime((sbyte*)vxExportStreamClip + 2048);
            // The render type follows the video URL (3200 + 1024 = 4224), so it is read out of
            // layout order. The raw int is cast unchecked, so values with no named member pass
            // through.
            _renderType = (DataInterface.RenderTypes)(*(int*)((sbyte*)vxExportStreamClip + 4224));
            _startTime = SdkDataTypes.ReadDateTime((sbyte*)vxExportStreamClip + 2112);
            _videoDataSourceId = SdkDataTypes.ReadString((sbyte*)vxExportStreamClip + 2176);
            _videoUrl = SdkDataTypes.ReadString((sbyte*)vxExportStreamClip + 3200);
        }



        public string AudioDataSourceId
        {
            get { return _audioDataSourceId; }
            set { _audioDataSourceId = value; }
        }

        public string AudioUrl
        {
            get { return _audioUrl; }
            set { _audioUrl = value; }
        }

        public DateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        public DataInterface.RenderTypes RenderType
        {
            get { return _renderType; }
            set { _renderType = value; }
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public string VideoDataSourceId
        {
            get { return _videoDataSourceId; }
            set { _videoDataSourceId = value; }
        }

        public string VideoUrl
        {
            get { return _videoUrl; }
            set { _videoUrl = value; }
        }
    }
}
