using System;
using System.Collections.Generic;
using VxSdk;

namespace VxSdkNet
{
    public partial class DataSource : IDisposable
    {
        internal unsafe IVxDataSource* _dataSource;

        /// <summary>
        /// Stores the pointer as passed, with no null check.
        /// </summary>
        public unsafe DataSource(IVxDataSource* vxDataSource)
        {
            _dataSource = vxDataSource;
        }

        /// <summary>
        /// Each enum here starts at Unknown, which is zero. Values follow declaration order, so
        /// inserting a member shifts the values of the members after it.
        /// </summary>
        public enum Types
        {
            Unknown,
            Video,
            Audio,
            Metadata
        }

        public enum States
        {
            Unknown,
            Offline,
            Online
        }

        public enum AnalyticBehaviorType
        {
            Unknown,
            ObjectLineCounter,
            ObjectInZone,
            ObjectWrongWay
        }

        public enum AnalyticCapability
        {
            Unknown,
            ObjectLineCounterEvents,
            ObjectLineCounterReset
        }

        public enum DataSourceCapability
        {
            Unknown,
            Focus,
            Iris,
            PanTilt,
            Zoom
        }

        /// <summary>
        /// List properties pass a null filter to their getter. Every read queries again, so store
        /// the list instead of reading the property in a loop.
        /// </summary>
        public List<DataStorage> AllDataStorages
        {
            get
            {
                return GetAllDataStorages(null);
            }
        }

        /// <summary>
        /// AnalyticCapabilities and AvailableAnalyticBehaviorTypes return enum lists from private
        /// getters and take no filter argument.
        /// </summary>
        public List<AnalyticCapability> AnalyticCapabilities
        {
            get
            {
                return _GetAnalyticCapabilities();
            }
        }

        public List<AnalyticConfig> AnalyticConfigs
        {
            get
            {
                return GetAnalyticConfigs(null);
            }
        }

        public List<AnalyticSession> AnalyticSessions
        {
            get
            {
                return GetAnalyticSessions(null);
            }
        }

        public List<ResourceRel> AudioRelations
        {
            get
            {
                return GetAudioRelations(null);
            }
        }

        public List<AnalyticBehaviorType> AvailableAnalyticBehaviorTypes
        {
            get
            {
                return _GetAvailableAnalyticBehaviorTypes();
            }
        }

        public List<Bookmark> Bookmarks
        {
            get
            {
                return GetBookmarks(null);
            }
        }

        /// <summary>
        /// CanPixelSearch and IsPTZ are read through private getters on each access and are not
        /// cached.
        /// </summary>
        public bool CanPixelSearch
        {
            get
            {
                return _CanPixelSearch();
            }
        }

        public List<Clip> Clips
        {
            get
            {
                return GetClips(null);
            }
        }

        public List<DataInterface> DataInterfaces
        {
            get
            {
                return _GetDataInterfaces();
            }
        }

        public List<DataStorage> DataStorages
        {
            get
            {
                return GetDataStorages(null);
            }
        }

        public List<Clip> EdgeClips
        {
            get
            {
                return GetEdgeClips(null);
            }
        }

        public List<Gap> Gaps
        {
            get
            {
                return GetGaps(null);
            }
        }

        public Device HostDevice
        {
            get
            {
                return _GetHostDevice();
            }
        }

        public bool IsPTZ
        {
            get
            {
                return _CanPtz();
            }
        }

        public ResourceLimits Limits
        {
            get
            {
                return _GetLimits();
            }
        }

        /// <summary>
        /// Gets the first available linked audio relation.
        /// </summary>
        /// <value>The first available linked audio relation.</value>
        public ResourceRel LinkedAudioRelation
        {
            // Filters on Linked set to the string "true" and keeps only the first match. Returns
            // null when nothing is linked, so callers must check before use.
            get
            {
                var audioRels = GetAudioRelations(new Dictionary<Filters.Value, string> { { Filters.Value.Linked, "true" } });
                return (audioRels.Count > 0) ? audioRels[0] : null;
            }
        }

        /// <summary>
        /// Gets the linked metadata relations.
        /// </summary>
        /// <value>The linked metadata relations.</value>
        public List<ResourceRel> LinkedMetadataRelations
        {
            // Uses the same Linked filter as LinkedAudioRelation but returns every match rather
            // than just the first.
            get
            {
                return GetMetadataRelations(new Dictionary<Filters.Value, string> { { Filters.Value.Linked, "true" } });
            }
        }

        public Member MemberSystem
        {
            get
            {
                return _GetMember();
            }
        }

        public List<ResourceRel> MetadataRelations
        {
            get
            {
                return GetMetadataRelations(null);
            }
        }

        /// <summary>
        /// MotionConfiguration and MotionConfig return different types from separate getters. One
        /// cannot stand in for the other.
        /// </summary>
        public Configuration.Motion MotionConfiguration
        {
            get
            {
                return _GetMotionConfiguration();
            }
        }

        public DataSourceConfig.Motion MotionConfig
        {
            get
            {
                return _GetMotionConfig();
            }
        }

        public List<UserInfo> MultiviewInfo
        {
            get
            {
                return _GetMultiviewInfo();
            }
        }

        public DataSourceConfig.Ptz PtzConfiguration
        {
            get
            {
                return _GetPtzConfig();
            }
        }

        /// <summary>
        /// Each read of PTZController calls _GetPtzController again rather than returning a held
        /// instance.
        /// </summary>
        public PtzController PTZController
        {
            get
            {
                return _GetPtzController();
            }
        }

        public string RtspEndpoint
        {
            get
            {
                return _GetRtspEndpoint();
            }
        }

        public DataSourceConfig.SmartCompression SmartCompressionConfiguration
        {
            get
            {
                return _GetSmartCompressionConfig();
            }
        }

        public List<Tag> Tags
        {
            get
            {
                return GetTags(null);
            }
        }

        public List<DataSourceConfig.VideoEncoding> VideoEncodingConfigurations
        {
            get
            {
                return _GetVideoEncodingConfigs();
            }
        }

        public List<ResourceRel> VideoRelations
        {
            get
            {
                return GetVideoRelations(null);
            }
        }

        public List<LinkedPtzInfo> VxLinkedPtzInfo
        {
            get
            {
                return _GetLinkedPtzInfo();
            }
        }

        /// <summary>
        /// Cleanup runs whatever the disposing flag is. Dispose() passes true and then suppresses
        /// finalization for this instance.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
