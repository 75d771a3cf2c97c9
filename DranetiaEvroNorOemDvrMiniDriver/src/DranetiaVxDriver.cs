/*
 * Implements the IOemDvrMiniDriver interface on top of VxSdkNet. The constructor points PATH and
 * assembly resolution at the install folder, and GetVxSystem keeps one logged-in VXSystem in
 * static fields that every driver instance shares. Each interface method that needs the server
 * calls GetVxSystem first and then checks the static field. PlayFootage splits the requested
 * camera ids, builds or reuses a static VideoViewer grid, and gives each cell a MediaControl
 * before applying the playback function. ControlFootage then acts on every cell that still holds a
 * control. The viewer is only created in PlayFootage, so PlayFootage must run before
 * ControlFootage.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Paxton.Net2.OemDvrInterfaces;
using Dranetia.EvroNor.OemDvrMiniDriver.Properties;
using VxSdkNet;
using log4net;

namespace Dranetia.EvroNor.OemDvrMiniDriver
{
    /// <summary>
    /// Dranetia EvroNor driver. Implements <see cref="IOemDvrMiniDriver" />.
    /// Note that the default constructor must accept no arguments.
    /// </summary>
    public class DranetiaVxDriver : IOemDvrMiniDriver
    {
        #region Fields and Properties
        private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// These five fields are static, so every driver instance shares one connection, one set of
        /// remembered login values and one video grid.
        /// </summary>
        private static VideoViewer videoViewer;
        private static VXSystem vxSystem;
        private static string vxSystemIp;
        private static string vxSystemUser;
        private static string vxSystemPassword;
        /// <summary>
        /// Joins the 32-bit Program Files folder and the resource path by plain concatenation, with
        /// no separator added between them.
        /// </summary>
        private static string InstallPath => $"{Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86)}{Resources.DefaultInstallPath}";
        #endregion

        #region Construction
        public DranetiaVxDriver()
        {
            // This replaces the process PATH rather than extending it, so a library looked up
            // through PATH afterwards is searched for in the install folder.
            Environment.SetEnvironmentVariable("PATH", InstallPath, EnvironmentVariableTarget.Process);

            // Assemblies that fail to resolve are looked for in the install folder. The handler is
            // removed first, so it stays added once however many driver instances are created.
            AppDomain.CurrentDomain.AssemblyResolve -= LoadDependenciesFromFolder;
            AppDomain.CurrentDomain.AssemblyResolve += LoadDependenciesFromFolder;
        }
        #endregion

        #region Assembly
        /// <summary>
        /// Keeps only the simple name from the requested display name. A request for "VxSdkNet,
        /// Culture=neutral, PublicKeyToken=null" looks for VxSdkNet.dll in the install folder,
        /// whatever version was asked for. Returning null when the file is absent leaves the load
        /// failure to the runtime.
        /// </summary>
        public static Assembly LoadDependenciesFromFolder(object sender, ResolveEventArgs args)
        {
            var dllToLoad = Path.Combine(InstallPath, new AssemblyName(args.Name).Name + ".dll");
            if (File.Exists(dllToLoad))
                return Assembly.LoadFrom(dllToLoad);
            return null;
        }
        #endregion

        #region VxSystem Functions
        /// <summary>
        /// Returns the SDK result of the login, or OK at once when the cached connection matches.
        /// Some callers ignore the result and test the static vxSystem field instead. A reused
        /// connection reports OK even if its first login was in the grace period.
        /// </summary>
        public VxSdkNet.Results.Value GetVxSystem(OemDvrConnection connectionInfo)
        {
            // Starts as UnknownError, so an exception thrown before Login returns assigns a result
            // is reported as UnknownError.
            var status = VxSdkNet.Results.Value.UnknownError;
            try
            {
                // The connection is static and shared. It is reused only when the host and the
                // user both match case-insensitively and the password matches exactly. Otherwise
                // it is disposed before a new login.
                if (vxSystem != null)
                {
                    if (string.Equals(vxSystemIp, connectionInfo.HostName, StringComparison.CurrentCultureIgnoreCase) &&
                        string.Equals(vxSystemUser, connectionInfo.UserId, StringComparison.CurrentCultureIgnoreCase) &&
                        string.Equals(vxSystemPassword, connectionInfo.Password, StringComparison.Ordinal))
                        return VxSdkNet.Results.Value.OK;
                    vxSystem.Dispose();
                    vxSystem = null;
                }

                // A port of zero or less falls back to 443: a port of 0 connects on 443, while
                // 8443 is used as given.
                var port = (int)(connectionInfo.Port <= 0 ? 443 : connectionInfo.Port);
                _logger.InfoFormat(Resources.Connecting, connectionInfo.HostName, port, connectionInfo.UserId);
                vxSystem = new VXSystem(connectionInfo.HostName, port, true, Resources.LicenseKey);
                status = vxSystem.Login(connectionInfo.UserId, connectionInfo.Password);

                switch (status)
                {
                    // Only Success and GraceActive keep the connection and remember the host,
                    // user and password. Every other status, and any exception, ends in the
                    // cleanup below.
                    case VxSdkNet.Results.Value.OK:
                    case VxSdkNet.Results.Value.SdkLicenseGracePeriodActive:
                        vxSystemIp = connectionInfo.HostName;
                        vxSystemUser = connectionInfo.UserId;
                        vxSystemPassword = connectionInfo.Password;
                        _logger.InfoFormat(Resources.ConnectionSuccessful, connectionInfo.HostName, port, connectionInfo.UserId);
                        if(status == VxSdkNet.Results.Value.SdkLicenseGracePeriodActive)
                            _logger.WarnFormat(Resources.GraceActive, vxSystem?.GraceLicenseExpirationTime.ToLocalTime() ?? default(DateTime?));
                        return status;
                    // Only the two license-expiry results get their own log line here. Other
                    // failures, such as Unauthorized, reach the cleanup without one.
                    case VxSdkNet.Results.Value.SdkLicenseGracePeriodExpired:
                        _logger.Error(Resources.GraceExpired);
                        break;
                    case VxSdkNet.Results.Value.SdkLicenseExpired:
                        _logger.Error(Resources.LicenseExpired);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so status keeps whatever it held when the
                // throw happened.
                _logger.Error(ex);
            }

            // After any failure the connection is disposed and the remembered host, user and
            // password are cleared, so the next call always logs in again.
            vxSystem?.Dispose();
            vxSystem = null;
            vxSystemIp = string.Empty;
            vxSystemUser = string.Empty;
            vxSystemPassword = string.Empty;
            return status;
        }
        #endregion

        #region IOemDvrMiniDriver Members
        /// <summary>
        /// Gets the supplier identity string.
        /// </summary>
        /// <returns></returns>
        public string GetSupplierIdentity()
        {
            _logger.InfoFormat(Resources.SupplierQueried, Resources.SupplierIdentity);
            return Resources.SupplierIdentity;
        }

        /// <summary>
        /// Verifies the DVR credentials.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        /// <returns></returns>
        public OemDvrStatus VerifyDvrCredentials(OemDvrConnection connectionInfo)
        {
            try
            {
                var status = GetVxSystem(connectionInfo);
                // Maps SDK results to driver statuses. Unauthorized gives
                // ConnectionFailedUnauthorized, and any unlisted result, for example
                // SdkLicenseExpired, falls to ConnectionFailedBadCredentials.
                switch (status)
                {
                    case VxSdkNet.Results.Value.OK:
                    case VxSdkNet.Results.Value.SdkLicenseGracePeriodActive:
                        return OemDvrStatus.Success;
                    case VxSdkNet.Results.Value.NoLicense:
                        return OemDvrStatus.ConnectionFailedNoLicense;
                    case VxSdkNet.Results.Value.Unauthorized:
                        return OemDvrStatus.ConnectionFailedUnauthorized;
                    default:
                        return OemDvrStatus.ConnectionFailedBadCredentials;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return OemDvrStatus.ConnectionFailedBadCredentials;
            }
        }

        /// <summary>
        /// Gets the list of cameras.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="cameras">The cameras.</param>
        /// <returns></returns>
        public OemDvrStatus GetListOfCameras(OemDvrConnection connectionInfo, List<OemDvrCamera> cameras)
        {
            try
            {
                // The returned status is not used; whether the static connection exists after the
                // call decides success.
                GetVxSystem(connectionInfo);
                if (vxSystem == null)
                {
                    _logger.Error(Resources.CameraListFailed);
                    return OemDvrStatus.NoCameraList;
                }

                // The filter asks the SDK only for data sources whose type is video.
                var filterArgs = new Dictionary<VxSdkNet.Filters.Value, string> {
                    { VxSdkNet.Filters.Value.Type, "video" }
                };
                var dataSources = vxSystem.GetDataSources(filterArgs);
                foreach (var dataSource in dataSources)
                {
                    // The caller's list is appended to and not cleared, so earlier entries stay
                    // and are included in the count logged below.
                    cameras.Add(new OemDvrCamera(dataSource.Id, dataSource.Name));
                    // Each data source is disposed as soon as its id and name have been copied
                    // into the camera entry.
                    dataSource.Dispose();
                }

                _logger.InfoFormat(Resources.FoundCameras, cameras.Count);
                return OemDvrStatus.Success;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            // Reached only after an exception, because the success path returns above.
            _logger.Error(Resources.CameraListFailed);
            return OemDvrStatus.NoCameraList;
        }

        /// <summary>
        /// Plays the footage.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="videoRequest">The video request.</param>
        /// <param name="videoPanel">The video panel.</param>
        /// <returns></returns>
        public OemDvrStatus PlayFootage(OemDvrConnection connectionInfo, OemDvrFootageRequest videoRequest, Panel videoPanel)
        {
            var outcome = OemDvrStatus.FootageFailure;
            try
            {
                // The camera check runs before GetVxSystem, so an empty request never triggers a
                // login.
                if (videoRequest.DvrCameras == null || videoRequest.DvrCameras.Length == 0)
                {
                    _logger.Error(Resources.NoCameraRequest);
                    return OemDvrStatus.NoCameraSpecified;
                }
                
                GetVxSystem(connectionInfo);
                if (vxSystem == null)
                {
                    _logger.Error(Resources.PlaybackFailed);
                    return OemDvrStatus.FootageFailure;
                }

                #region Check Cameras and Video Source
                var cameraIds = new List<string>();
                foreach (var camera in videoRequest.DvrCameras)
                    cameraIds.AddRange(camera.CameraId.Split('|'));

                if (videoRequest.DvrCameras.Length > 16)
                {
                    _logger.ErrorFormat(Resources.MaxCameraRequest, videoRequest.DvrCameras.Length);
                    return OemDvrStatus.TooManyCameras;
                }
                // The limit of 16 applies to the entries and to the split ids alike. Five entries
                // holding four ids each give 20 ids and are refused here.
                if (cameraIds.Count > 16)
                {
                    _logger.ErrorFormat(Resources.MaxCameraRequest, cameraIds.Count);
                    return OemDvrStatus.TooManyCameras;
                }

                // The viewer is static and sized from the id count of the request that builds it.
                // Later requests reuse that grid while it has a cell for every id and sits on the
                // same panel; otherwise the old grid is disposed, which stops its cells, and a new
                // one is built on this panel.
                if (videoViewer == null || videoViewer.VideoCells.Count < cameraIds.Count || videoViewer.Parent != videoPanel)
                {
                    videoViewer?.Dispose();
                    // The grid is sized from the id count. For example, 5 ids build a 3×3 viewer
                    // with 9 cells.
                    videoViewer = new VideoViewer(cameraIds.Count);
                    videoPanel.Controls.Add(videoViewer);
                }

                // Each requested id is matched against the full list of the system's data sources
                // by exact string equality.
                var dataSources = vxSystem.DataSources;
                var requestCells = new List<VideoCell>();
                var index = -1;
                foreach (var cameraId in cameraIds)
                {
                    // The index advances before any skip, so each id keeps the cell matching its
                    // position. With ids A, B and C where B has no source, A plays in cell 0, C in
                    // cell 2, and cell 1 is left as it was.
                    index++;

                    var dataSource = dataSources.FirstOrDefault(ds => ds.Id == cameraId);
                    // When the source has RTSP interfaces, the first one without multicast support
                    // is preferred. Only if all of them support multicast is the first one taken.
                    var rtspInterfaces = dataSource?.DataInterfaces.Where(di => di.Protocol == DataInterface.StreamProtocols.RtspRtp);
                    DataInterface rtspInterface = null;
                    if (rtspInterfaces != null)
                        rtspInterface = rtspInterfaces.Any(di => !di.SupportsMulticast) 
                            ? rtspInterfaces.FirstOrDefault(di => !di.SupportsMulticast) 
                            : rtspInterfaces.First();

                    if (rtspInterface == null)
                    {
                        _logger.WarnFormat(Resources.NoCameraRequest, cameraId);
                        dataSource?.Dispose();
                        continue;
                    }

                    var videoCell = videoViewer.GetVideoCellByIndex(index);
                    if (videoCell == null)
                        continue;
                    
                    // A control from an earlier request in this cell is stopped and disposed
                    // before it is replaced.
                    if(videoCell.MediaControl != null)
                    {
                        videoCell.MediaControl.Stop();
                        videoCell.MediaControl.Dispose();
                    }

                    videoCell.MediaControl = new MediaControl(dataSource, rtspInterface);
                    // The new control renders into the native window of the cell's own panel.
                    videoCell.MediaControl.SetVideoWindow(videoCell.Panel.Handle);
                    requestCells.Add(videoCell);

                    switch (videoRequest.PlaybackFunction)
                    {
                        case OemDvrPlaybackFunction.Forward:
                            {
                                // PlaybackSpeed is read as a percentage: 100 gives 1.0 and 50
                                // gives 0.5. The cell seeks to the start time and pauses, and
                                // playback waits for the loop after all cells are set up.
                                var localSpeed = Convert.ToSingle(videoRequest.PlaybackSpeed) / 100;
                                videoCell.MediaControl.Seek(videoRequest.StartTimeUtc.ToUniversalTime(), localSpeed);
                                videoCell.MediaControl.Pause();
                                break;
                            }
                        case OemDvrPlaybackFunction.FastForward:
                        case OemDvrPlaybackFunction.Rewind:
                            {
                                var localSpeed = Convert.ToSingle(videoRequest.PlaybackSpeed) / 100;
                                // Rewind uses the same percentage negated, so a speed of 400 plays
                                // at -4.0.
                                if (videoRequest.PlaybackFunction == OemDvrPlaybackFunction.Rewind)
                                    localSpeed *= -1;
                                videoCell.MediaControl.Play(localSpeed);
                                break;
                            }
                        case OemDvrPlaybackFunction.Pause:
                            videoCell.MediaControl.Pause();
                            break;
                        case OemDvrPlaybackFunction.Stop:
                            videoCell.MediaControl.Stop();
                            // The whole panel is repainted after the stream stops, and the cell is
                            // left with no control.
                            videoPanel.Refresh();
                            videoCell.MediaControl.Dispose();
                            videoCell.MediaControl = null;
                            break;
                        default:
                            _logger.WarnFormat(Resources.UnsupportedRequest, videoRequest.PlaybackFunction);
                            break;
                    }
                }
                #endregion

                #region Play Forward Immediately
                // Forward starts every cell only after all of them are set up, so the cameras
                // begin as close together as possible. This covers only the cells that this
                // request set up; cells left from earlier requests do not resume.
                if (videoRequest.PlaybackFunction == OemDvrPlaybackFunction.Forward)
                {
                    // Uses the same percentage-to-rate conversion as the setup loop, so every cell
                    // starts at the rate it was seeked with.
                    var localSpeed = Convert.ToSingle(videoRequest.PlaybackSpeed) / 100;
                    foreach (var cell in requestCells)
                        cell?.MediaControl?.Play(localSpeed);
                }
                #endregion
                // Success is returned even when some ids were skipped for having no RTSP
                // interface.
                outcome = OemDvrStatus.Success;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            return outcome;
        }

        /// <summary>
        /// Controls the footage.
        /// </summary>
        /// <param name="playbackFunction">The playback function.</param>
        /// <param name="speed">The speed.</param>
        /// <returns></returns>
        public OemDvrStatus ControlFootage(OemDvrPlaybackFunction playbackFunction, uint speed)
        {
            try
            {
                // Walks every cell of the shared viewer, including cells set up by earlier
                // requests, and skips cells that have no control.
                foreach (var cell in videoViewer.VideoCells)
                {
                    if (cell?.MediaControl == null)
                        continue;
                    // Forward has no case here, so it is logged as unsupported by the default
                    // branch and the call still returns Success.
                    switch (playbackFunction)
                    {
                        case OemDvrPlaybackFunction.Pause:
                            cell.MediaControl.Pause();
                            break;
                        case OemDvrPlaybackFunction.FastForward:
                        case OemDvrPlaybackFunction.Rewind:
                            // The speed is a percentage, as in PlayFootage: 200 gives 2.0, and
                            // Rewind makes it -2.0.
                            var localSpeed = Convert.ToSingle(speed) / 100;
                            if (playbackFunction == OemDvrPlaybackFunction.Rewind)
                                localSpeed *= -1;
                            cell.MediaControl.Play(localSpeed);
                            break;
                        case OemDvrPlaybackFunction.Stop:
                            // After Stop the disposed control leaves the cell, and the camera id is
                            // cleared.
                            cell.MediaControl.Stop();
                            cell.MediaControl.Dispose();
                            cell.MediaControl = null;
                            cell.CameraId = string.Empty;
                            break;
                        default:
                            _logger.WarnFormat(Resources.UnsupportedRequest, playbackFunction);
                            break;
                    }
                }
                return OemDvrStatus.Success;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            // Any exception while walking the cells is reported as FootageFailureConnected.
            return OemDvrStatus.FootageFailureConnected;
        }
        #endregion
    }
    
    /// <summary>
    /// Pairs a fixed grid position and its panel, both set at construction, with the media control
    /// and camera id that the driver replaces as requests arrive.
    /// </summary>
    public class VideoCell
    {
        public int Index { get; }
        public string CameraId { get; set; }
        public Panel Panel { get; }
        public MediaControl MediaControl { get; set; }
        
        public VideoCell(int index, Panel panel)
        {
            Index = index;
            Panel = panel;
        }
    }
}
