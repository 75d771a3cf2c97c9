// Stand-in, written for this project, for the host's (Net2) OEM DVR data types: only the members
// the Dranetia EvroNor driver and the example host use.
using System;

namespace Paxton.Net2.OemDvrInterfaces
{
    /// <summary>Where the DVR is and who logs in to it.</summary>
    public class OemDvrConnection
    {
        public string HostName { get; set; }
        /// <summary>Zero lets the driver use its default port.</summary>
        public uint Port { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
    }

    /// <summary>What a driver call returns to the host.</summary>
    public enum OemDvrStatus
    {
        Success,
        ConnectionFailedBadCredentials,
        ConnectionFailedUnauthorized,
        ConnectionFailedNoLicense,
        NoCameraList,
        NoCameraSpecified,
        TooManyCameras,
        FootageFailure,
        FootageFailureConnected
    }

    /// <summary>A camera of the DVR as the host lists and requests it.</summary>
    public class OemDvrCamera
    {
        public OemDvrCamera(string cameraId, string cameraName)
        {
            CameraId = cameraId;
            CameraName = cameraName;
        }

        public string CameraId { get; set; }
        public string CameraName { get; set; }
    }

    public enum OemDvrPlaybackFunction
    {
        Forward,
        FastForward,
        Rewind,
        Pause,
        Stop
    }

    /// <summary>The host's request to play footage.</summary>
    public class OemDvrFootageRequest
    {
        public OemDvrCamera[] DvrCameras { get; set; }
        public OemDvrPlaybackFunction PlaybackFunction { get; set; }
        /// <summary>In hundredths: 100 is normal speed.</summary>
        public uint PlaybackSpeed { get; set; }
        public DateTime StartTimeUtc { get; set; }
    }
}
