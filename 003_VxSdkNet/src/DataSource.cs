/*
 * Wraps a native data source pointer. Its capabilities, analytic behavior types, data interfaces,
 * host device, PTZ support, PTZ controller and RTSP endpoint are read through getters. Each getter
 * calls its helper on every access and keeps no copy, so two reads can return different objects or
 * lists. Disposal calls Dispose(true), which runs Cleanup, and then tells the garbage collector
 * not to finalize the object.
 */
using System;
using System.Collections.Generic;
using VxSdk;

namespace VxSdkNet
{
    public partial class DataSource : IDisposable
    {
        internal unsafe IVxDataSource* _dataSource;

        public unsafe DataSource(IVxDataSource* vxDataSource)
        {
            _dataSource = vxDataSource;
        }

        /// <summary>
        /// In every enum here Unknown takes the implicit value 0, so an unset field of any of these
        /// types reads as Unknown. Video is 1 and Metadata is 3.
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

        /// <summary>
        /// The values are Focus 1, Iris 2, PanTilt 3 and Zoom 4, and reordering the members would
        /// change them.
        /// </summary>
        public enum DataSourceCapability
        {
            Unknown,
            Focus,
            Iris,
            PanTilt,
            Zoom
        }


        public List<AnalyticCapability> AnalyticCapabilities
        {
            get
            {
                return _GetAnalyticCapabilities();
            }
        }




        public List<AnalyticBehaviorType> AvailableAnalyticBehaviorTypes
        {
            get
            {
                return _GetAvailableAnalyticBehaviorTypes();
            }
        }


        public bool CanPixelSearch
        {
            get
            {
                return _CanPixelSearch();
            }
        }


        public List<DataInterface> DataInterfaces
        {
            get
            {
                return _GetDataInterfaces();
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
                // IsPTZ gets its answer from _CanPtz.
                return _CanPtz();
            }
        }










        public PtzController PTZController
        {
            get
            {
                // A new call to _GetPtzController is made on each read, so keep the result in a
                // variable rather than reading the property again.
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






        protected virtual void Dispose(bool disposing)
        {
            // The disposing argument is ignored, and Cleanup runs either way.
            Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
