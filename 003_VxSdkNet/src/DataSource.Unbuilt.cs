/*
 * Gives `DataSource` read-only properties that forward to lookup and configuration helpers. None
 * of them stores state; every read calls its helper again and returns that result. Most list
 * properties pass null as the filter dictionary, so no filter is applied. The two Linked
 * properties instead pass a single Linked = "true" filter.
 */
using System.Collections.Generic;

namespace VxSdkNet
{
    // Members of DataSource that nothing calls and that name classes left out of the build.
    public partial class DataSource
    {
        /// <summary>
        /// Nothing is cached, so repeated reads repeat the lookup.
        /// </summary>
        public List<DataStorage> AllDataStorages
        {
            get
            {
                return GetAllDataStorages(null);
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
        public List<Bookmark> Bookmarks
        {
            get
            {
                return GetBookmarks(null);
            }
        }
        /// <summary>
        /// `Clips` and `EdgeClips` return the same element type from two separate lookups.
        /// </summary>
        public List<Clip> Clips
        {
            get
            {
                return GetClips(null);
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
        /// <summary>
        /// `Limits` and the configuration properties below call private helpers, not filtered list
        /// lookups.
        /// </summary>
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
            get
            {
                // For example, if three audio relations are linked, this returns the first one in
                // the order the lookup gives. If none are linked, `Count` is 0 and the property
                // yields null rather than throwing.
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
            get
            {
                // Unlike `LinkedAudioRelation`, this returns every linked metadata relation, and
                // the list may be empty.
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
        /// `MotionConfiguration` and `MotionConfig` come from separate helpers and return different
        /// types (`Configuration.Motion` and `DataSourceConfig.Motion`).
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
        /// <summary>
        /// The property name says Configuration, but the helper it calls is `_GetPtzConfig`.
        /// </summary>
        public DataSourceConfig.Ptz PtzConfiguration
        {
            get
            {
                return _GetPtzConfig();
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
        /// <summary>
        /// This is the only configuration property here that returns a list, one entry per video
        /// encoding configuration.
        /// </summary>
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
        /// <summary>
        /// Like the properties above, each read calls the helper anew.
        /// </summary>
        public List<LinkedPtzInfo> VxLinkedPtzInfo
        {
            get
            {
                return _GetLinkedPtzInfo();
            }
        }
    }
}
