/*
 * Wraps native VxSdk configuration objects in managed classes, and defines the enums and plain
 * data classes used with them. Each nested wrapper under Configuration and DataSourceConfig stores
 * one raw pointer given to its constructor. Its properties forward each read or write to an
 * accessor method such as _GetLimits, and nothing is cached in the wrapper. Dispose runs
 * Dispose(bool), which runs _Destroy, which calls _Release, so the native object is handed back
 * through the same pointer. Every enum here gives 0 to Unknown, and the data classes are
 * field-backed property bags whose list members start as empty lists.
 */
using System;
using System.Collections.Generic;

namespace VxSdkNet
{
    public partial class Configuration
    {
        /// <summary>
        /// The constructor is internal, so code outside this assembly cannot create a
        /// Configuration. The nested classes and enums are reached through the type name instead,
        /// as Configuration.Auth or Configuration.NodeType.
        /// </summary>
        internal Configuration( ) { }

        #region ALL_NESTED_CLASSES

        public partial class Auth : System.IDisposable
        {
            /// <summary>
            /// Raw pointer to the native auth configuration object. _GetLimits and _Release both
            /// work through it. Being internal, it can also be read by other code in this assembly.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Auth* _configAuth;
            /// <summary>
            /// Stores the pointer as given without reading it. Nothing touches the native object
            /// until a property is read or Dispose runs. The constructor is unsafe, so callers need
            /// an unsafe context to pass a pointer.
            /// </summary>
            public unsafe Auth(VxSdk.IVxConfiguration.Auth* vxConfigAuth)
            {
                _configAuth = vxConfigAuth;
            }

            /// <summary>
            /// Called from Dispose(bool). It forwards to _Release, which works on _configAuth.
            /// </summary>
            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Read-only. Each read calls _GetLimits again rather than returning a stored value.
            /// </summary>
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            #endregion

            #region IDISPOSABLE

            /// <summary>
            /// This attribute opts the method into receiving corrupted-state exceptions, such as
            /// access violations raised in native code, which .NET Framework otherwise does not
            /// hand to managed handlers.
            /// </summary>
            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                // Whatever the value of disposing, the only step is _Destroy, which calls
                // _Release. A derived class that overrides this method must call the base version
                // or the native handle is never given back.
                _Destroy();
            }

            /// <summary>
            /// Entry point of the dispose pattern. Dispose(true) releases the native object first,
            /// then SuppressFinalize tells the garbage collector not to run a finalizer for this
            /// instance.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Bookmark : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native bookmark configuration. Every later call on this wrapper goes
            /// through it, up to the release in Dispose.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Bookmark* _configBookmark;
            /// <summary>
            /// Keeps the pointer as passed in. This wrapper makes no native call until Limits is
            /// read or Dispose runs.
            /// </summary>
            public unsafe Bookmark(VxSdk.IVxConfiguration.Bookmark* vxConfigBookmark)
            {
                _configBookmark = vxConfigBookmark;
            }

            /// <summary>
            /// This runs _Release when called. Calling it anywhere other than Dispose frees the
            /// native object while the wrapper may still be in use.
            /// </summary>
            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Each read goes to _GetLimits; the wrapper keeps no copy of the limits.
            /// </summary>
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            /// <summary>
            /// Releases through Dispose(true), then asks the garbage collector to skip finalization
            /// of this object.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Cluster : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native cluster configuration. Limits, NodeConfigurations and
            /// TimeConfig all read through it.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Cluster* _configCluster;
            /// <summary>
            /// Stores the cluster pointer unchanged. Nothing is fetched from native code at
            /// construction time.
            /// </summary>
            public unsafe Cluster(VxSdk.IVxConfiguration.Cluster* vxConfigCluster)
            {
                _configCluster = vxConfigCluster;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Read-only. It calls _GetLimits on every access.
            /// </summary>
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            /// <summary>
            /// Each read calls _GetNodeConfigurations and yields a List of Node wrappers. Every
            /// Node implements IDisposable, and Dispose on one releases only that Node's own native
            /// object.
            /// </summary>
            public System.Collections.Generic.List<VxSdkNet.Configuration.Node> NodeConfigurations { get { return _GetNodeConfigurations(); } }
            /// <summary>
            /// Each read calls _GetTimeConfig and yields a Time wrapper. That wrapper carries its
            /// own pointer and its own Dispose, separate from this Cluster's.
            /// </summary>
            public VxSdkNet.Configuration.Time TimeConfig { get { return _GetTimeConfig(); } }
            #endregion

            #region IDISPOSABLE

            /// <summary>
            /// Corrupted-state exceptions raised during disposal can reach handlers in this method.
            /// </summary>
            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            /// <summary>
            /// Runs Dispose(true) and then GC.SuppressFinalize, in that order, like every wrapper
            /// in this file.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Event : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native event configuration object, used by _GetLimits and _Release.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Event* _configEvent;
            /// <summary>
            /// Saves the pointer as is; no native call happens here.
            /// </summary>
            public unsafe Event(VxSdk.IVxConfiguration.Event* vxConfigEvent)
            {
                _configEvent = vxConfigEvent;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Forwards to _GetLimits on each read.
            /// </summary>
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            /// <summary>
            /// Releases the native object via Dispose(true), then suppresses finalization.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Export : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native export configuration. The wrapper has no other state.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Export* _configExport;
            /// <summary>
            /// Assigns the pointer without any check. The object is ready as soon as the field is
            /// set.
            /// </summary>
            public unsafe Export(VxSdk.IVxConfiguration.Export* vxConfigExport)
            {
                _configExport = vxConfigExport;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Each access calls _GetLimits.
            /// </summary>
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            /// <summary>
            /// Standard dispose entry: Dispose(true) first, then GC.SuppressFinalize.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Ldap : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native LDAP configuration object. Disposal hands it to _Release.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Ldap* _configLdap;
            /// <summary>
            /// Stores the given pointer. Construction does no native work.
            /// </summary>
            public unsafe Ldap(VxSdk.IVxConfiguration.Ldap* vxConfigLdap)
            {
                _configLdap = vxConfigLdap;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Calls _GetLimits every time it is read.
            /// </summary>
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Motion : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native motion configuration in Configuration. This is a different
            /// type from the pointer held by DataSourceConfig.Motion.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Motion* _configMotion;
            /// <summary>
            /// Keeps the pointer as passed; nothing is read from it yet.
            /// </summary>
            public unsafe Motion(VxSdk.IVxConfiguration.Motion* vxConfigMotion)
            {
                _configMotion = vxConfigMotion;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Read-only and uncached; each read calls _GetLimits.
            /// </summary>
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Node : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native node configuration. Cluster.NodeConfigurations hands out
            /// objects of this class.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Node* _configNode;
            /// <summary>
            /// Stores the node pointer unchanged.
            /// </summary>
            public unsafe Node(VxSdk.IVxConfiguration.Node* vxConfigNode)
            {
                _configNode = vxConfigNode;
            }

            /// <summary>
            /// Runs _Release on _configNode. It is reached through Dispose(bool).
            /// </summary>
            private void _Destroy( ) { this._Release(); }

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            /// <summary>
            /// Dispose(true) releases the node's native object, and GC.SuppressFinalize follows.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Report : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native report configuration, used by _SetStorageLocation and
            /// _Release.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Report* _configReport;
            /// <summary>
            /// Assigns the pointer as given.
            /// </summary>
            public unsafe Report(VxSdk.IVxConfiguration.Report* vxConfigReport)
            {
                _configReport = vxConfigReport;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Write-only. Assigning calls _SetStorageLocation with the value, and since there is
            /// no getter, reading StorageLocation does not compile.
            /// </summary>
            public VxSdkNet.NetworkStorageInfo StorageLocation { set { _SetStorageLocation(value); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            /// <summary>
            /// Releases via Dispose(true), then suppresses finalization.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Server : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native server configuration object.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Server* _configServer;
            /// <summary>
            /// Stores the pointer; no native call at construction.
            /// </summary>
            public unsafe Server(VxSdk.IVxConfiguration.Server* vxConfigServer)
            {
                _configServer = vxConfigServer;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Each read calls _GetLimits anew.
            /// </summary>
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Smtp : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native SMTP configuration, read by _GetLimits and released in
            /// Dispose.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Smtp* _configSmtp;
            /// <summary>
            /// Saves the pointer as passed.
            /// </summary>
            public unsafe Smtp(VxSdk.IVxConfiguration.Smtp* vxConfigSmtp)
            {
                _configSmtp = vxConfigSmtp;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Forwards every read to _GetLimits.
            /// </summary>
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Snmp : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native SNMP configuration. SnmpVersion, AuthProtocol and
            /// PrivacyProtocol are the enums declared alongside it in Configuration.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Snmp* _configSnmp;
            /// <summary>
            /// Keeps the pointer unchanged until Dispose.
            /// </summary>
            public unsafe Snmp(VxSdk.IVxConfiguration.Snmp* vxConfigSnmp)
            {
                _configSnmp = vxConfigSnmp;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Calls _GetLimits on each access.
            /// </summary>
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Storage : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native storage configuration. All six properties below read or write
            /// through calls that use it.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Storage* _configStorage;
            /// <summary>
            /// Stores the storage pointer as given.
            /// </summary>
            public unsafe Storage(VxSdk.IVxConfiguration.Storage* vxConfigStorage)
            {
                _configStorage = vxConfigStorage;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Read-only; each read calls _GetFailoverGroup.
            /// </summary>
            public System.Collections.Generic.List<string> FailoverGroup { get { return _GetFailoverGroup(); } }
            /// <summary>
            /// Each read calls _GetFileRecovery; the property name and the method name differ.
            /// </summary>
            public VxSdkNet.VxFileRecovery FileRecoveryResource { get { return _GetFileRecovery(); } }
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            /// <summary>
            /// Get and set go through separate calls, _GetMonitoredDeviceIds and
            /// _SetMonitoredDeviceIds. Adding to or removing from the list returned by the getter
            /// does not call the setter; only assigning a list to the property runs
            /// _SetMonitoredDeviceIds.
            /// </summary>
            public System.Collections.Generic.List<string> MonitoredDeviceIds { get { return _GetMonitoredDeviceIds(); } set { _SetMonitoredDeviceIds(value); } }
            /// <summary>
            /// Passes null as the only argument to GetVolumeGroups. This property takes no argument
            /// of its own.
            /// </summary>
            public System.Collections.Generic.List<VxSdkNet.VolumeGroup> VolumeGroups { get { return GetVolumeGroups(null); } }
            /// <summary>
            /// Same shape as VolumeGroups: it calls GetVolumes with null on each read.
            /// </summary>
            public System.Collections.Generic.List<VxSdkNet.Volume> Volumes { get { return GetVolumes(null); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            /// <summary>
            /// Dispose(true) releases the storage object, then GC.SuppressFinalize runs.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class ThermalEtd : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native ThermalEtd configuration object.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.ThermalEtd* _configThermalEtd;
            /// <summary>
            /// Stores the pointer without reading it.
            /// </summary>
            public unsafe ThermalEtd(VxSdk.IVxConfiguration.ThermalEtd* vxConfigThermalEtd)
            {
                _configThermalEtd = vxConfigThermalEtd;
            }

            /// <summary>
            /// Calls _Release on _configThermalEtd when reached from Dispose(bool).
            /// </summary>
            private void _Destroy( ) { this._Release(); }

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            /// <summary>
            /// Releases through Dispose(true), then suppresses finalization.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Time : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native time configuration. Cluster.TimeConfig returns wrappers of
            /// this class.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Time* _configTime;
            /// <summary>
            /// Keeps the pointer unchanged.
            /// </summary>
            public unsafe Time(VxSdk.IVxConfiguration.Time* vxConfigTime)
            {
                _configTime = vxConfigTime;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Reads call _GetExternalTimeServers and writes call _SetExternalTimeServers. Changing
            /// the returned list in place is not an assignment, so it does not run the setter.
            /// </summary>
            public System.Collections.Generic.List<string> ExternalTimeServers { get { return _GetExternalTimeServers(); } set { _SetExternalTimeServers(value); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class Twilio : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native Twilio configuration object.
            /// </summary>
            internal unsafe VxSdk.IVxConfiguration.Twilio* _configTwilio;
            /// <summary>
            /// Assigns the pointer as given; no native work here.
            /// </summary>
            public unsafe Twilio(VxSdk.IVxConfiguration.Twilio* vxConfigTwilio)
            {
                _configTwilio = vxConfigTwilio;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Each read calls _GetLimits.
            /// </summary>
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            /// <summary>
            /// Dispose(true) first, then GC.SuppressFinalize, as in every wrapper here.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }
        #endregion

        #region ALL_NESTED_ENUMS

        /// <summary>
        /// None is 2, not 0. A field of this type that was never set therefore reads as Unknown,
        /// not None.
        /// </summary>
        public enum AuthProtocol
        {
            Unknown = 0,
            MD5 = 1,
            None = 2,
            SHA = 3
        }
        /// <summary>
        /// After Unknown the numbers follow alphabetical order of the names, so
        /// DeleteAfterRecording (2) is not in any sense larger than DeleteAfterLimit (1).
        /// </summary>
        public enum BookmarkRetentionPolicy
        {
            Unknown = 0,
            DeleteAfterLimit = 1,
            DeleteAfterRecording = 2,
            NeverDelete = 3
        }
        /// <summary>
        /// Zero is Unknown, so default(ClusterAvailabilityMode) is neither of the two real modes.
        /// </summary>
        public enum ClusterAvailabilityMode
        {
            Unknown = 0,
            ExternalLoadBalancer = 1,
            VxLoadBalancing = 2
        }
        /// <summary>
        /// Numbers follow the alphabetical order of the names, not the order of a configuration
        /// run. Configuring is 2 while Failed is 3 and Unconfigured is 4, so comparing values with
        /// &lt; or &gt; says nothing about progress.
        /// </summary>
        public enum ConfigStatus
        {
            Unknown = 0,
            Configured = 1,
            Configuring = 2,
            Failed = 3,
            Unconfigured = 4
        }
        /// <summary>
        /// Each name pairs Multicast or Unicast with Multicast or Unicast. All four combinations
        /// appear, numbered 1 to 4; for example, Unicast_Multicast is 3.
        /// </summary>
        public enum MgTranscast
        {
            Unknown = 0,
            Multicast_Multicast = 1,
            Multicast_Unicast = 2,
            Unicast_Multicast = 3,
            Unicast_Unicast = 4
        }
        /// <summary>
        /// Disabled is 2 rather than 0, so an unset MotionMode reads as Unknown, not Disabled.
        /// </summary>
        public enum MotionMode
        {
            Unknown = 0,
            Camera = 1,
            Disabled = 2,
            Recorder = 3
        }
        /// <summary>
        /// Core, Database and Support take 1 to 3; 0 stays Unknown.
        /// </summary>
        public enum NodeType
        {
            Unknown = 0,
            Core = 1,
            Database = 2,
            Support = 3
        }
        /// <summary>
        /// None is 3 here, while in AuthProtocol it is 2 and in SnmpVersion it is 1. Map between
        /// these enums by name, not by casting through int.
        /// </summary>
        public enum PrivacyProtocol
        {
            Unknown = 0,
            AES = 1,
            DES = 2,
            None = 3
        }
        /// <summary>
        /// None is 1, and SNMP2c and SNMP3 follow as 2 and 3.
        /// </summary>
        public enum SnmpVersion
        {
            Unknown = 0,
            None = 1,
            SNMP2c = 2,
            SNMP3 = 3
        }
        /// <summary>
        /// Values after Unknown are ordinal positions: Primary is 1, Tertiary is 3, Denary is 10. A
        /// value n names the n-th stream, and 0 names none.
        /// </summary>
        public enum StreamSource
        {
            Unknown = 0,
            Primary = 1,
            Secondary = 2,
            Tertiary = 3,
            Quaternary = 4,
            Quinary = 5,
            Senary = 6,
            Septenary = 7,
            Octonary = 8,
            Nonary = 9,
            Denary = 10
        }
        /// <summary>
        /// None is 3 and Auto is 1, so an unset field is Unknown rather than Auto.
        /// </summary>
        public enum TimeServerSource
        {
            Unknown = 0,
            Auto = 1,
            Manual = 2,
            None = 3
        }
        /// <summary>
        /// Multicast is 1 and Unicast is 2, matching the two words used in the MgTranscast names.
        /// </summary>
        public enum TransmissionTypes
        {
            Unknown = 0,
            Multicast = 1,
            Unicast = 2
        }
        #endregion
    }

    /// <summary>
    /// Holds one set of encoding choices. DataSourceConfig.VideoEncoding.ConfigurationOptions
    /// returns a list of these. It is a plain managed class with no native pointer and no Dispose.
    /// </summary>
    public class VideoEncodingOption
    {
        #region ALL_NESTED_ENUMS

        /// <summary>
        /// Numbers follow alphabetical order after Unknown, so Main10 (6) comes after Main (5) and
        /// before Simple (7). The number carries no ranking of profiles.
        /// </summary>
        public enum EncoderProfile
        {
            Unknown = 0,
            AdvancedSimple = 1,
            Baseline = 2,
            Extended = 3,
            High = 4,
            Main = 5,
            Main10 = 6,
            Simple = 7
        }
        #endregion

        #region ALL_PRIVATE_FIELDS

        /// <summary>
        /// Not set in the constructor, so it starts at the zero value of StreamFormats.
        /// </summary>
        private DataInterface.StreamFormats _Format;
        private System.Collections.Generic.List<float> _Framerates;
        /// <summary>
        /// Starts false until set.
        /// </summary>
        private bool _HasOptions;
        private int _MaxBitrate;
        private int _MaxGop;
        private int _MinBitrate;
        private int _MinGop;
        private System.Collections.Generic.List<VideoEncodingOption.EncoderProfile> _Profiles;
        private System.Collections.Generic.List<string> _RateControls;
        private System.Collections.Generic.List<Resolution> _Resolutions;
        #endregion

        /// <summary>
        /// Only the four list fields are created here, each empty. Format, HasOptions and the four
        /// int limits keep their zero defaults.
        /// </summary>
        public VideoEncodingOption()
        {
            _Framerates = new System.Collections.Generic.List<float>();
            _Profiles = new System.Collections.Generic.List<VideoEncodingOption.EncoderProfile>();
            _RateControls = new System.Collections.Generic.List<string>();
            _Resolutions = new System.Collections.Generic.List<Resolution>();
        }
        #region ALL_PUBLIC_PROPERTIES

        /// <summary>
        /// Plain field-backed property with no conversion.
        /// </summary>
        public DataInterface.StreamFormats Format { get { return _Format; } set { _Format = value; } }
        /// <summary>
        /// The setter stores the caller's list reference as is. Later changes to that list show
        /// through Framerates, and assigning null makes the getter return null.
        /// </summary>
        public System.Collections.Generic.List<float> Framerates { get { return _Framerates; } set { _Framerates = value; } }
        /// <summary>
        /// The U1 marshalling on both accessors makes the bool cross into native code as a single
        /// byte.
        /// </summary>
        public bool HasOptions { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get { return _HasOptions; } [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] set { _HasOptions = value; } }
        /// <summary>
        /// Stored as given with no range check. Nothing here compares MaxBitrate with MinBitrate.
        /// </summary>
        public int MaxBitrate { get { return _MaxBitrate; } set { _MaxBitrate = value; } }
        /// <summary>
        /// MaxGop and MinGop are likewise stored without any comparison between them.
        /// </summary>
        public int MaxGop { get { return _MaxGop; } set { _MaxGop = value; } }
        public int MinBitrate { get { return _MinBitrate; } set { _MinBitrate = value; } }
        public int MinGop { get { return _MinGop; } set { _MinGop = value; } }
        /// <summary>
        /// Like the other list setters, this keeps the reference it is given rather than copying
        /// its contents.
        /// </summary>
        public System.Collections.Generic.List<VideoEncodingOption.EncoderProfile> Profiles { get { return _Profiles; } set { _Profiles = value; } }
        public System.Collections.Generic.List<string> RateControls { get { return _RateControls; } set { _RateControls = value; } }
        /// <summary>
        /// Starts as an empty list of Resolution; assigning replaces the list object itself.
        /// </summary>
        public System.Collections.Generic.List<Resolution> Resolutions { get { return _Resolutions; } set { _Resolutions = value; } }
        #endregion
    }


    public partial class DataSourceConfig
    {
        /// <summary>
        /// Internal, so only this assembly can create a DataSourceConfig. Outside code reaches the
        /// nested types by name.
        /// </summary>
        internal DataSourceConfig( ) { }

        #region ALL_NESTED_CLASSES

        public partial class Motion : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native data source motion configuration. Its type is distinct from
            /// the pointer in Configuration.Motion.
            /// </summary>
            internal unsafe VxSdk.IVxDataSourceConfig.Motion* _configMotion;
            /// <summary>
            /// Stores the pointer as passed; no native call.
            /// </summary>
            public unsafe Motion(VxSdk.IVxDataSourceConfig.Motion* vxConfigMotion)
            {
                _configMotion = vxConfigMotion;
            }

            /// <summary>
            /// As in the Configuration wrappers, this method releases the native object. It should
            /// be called from Dispose only.
            /// </summary>
            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Each read calls _GetLimits.
            /// </summary>
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            #endregion

            #region IDISPOSABLE

            /// <summary>
            /// Lets corrupted-state exceptions reach handlers in this method during release.
            /// </summary>
            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            /// <summary>
            /// Dispose(true) releases the native object, then GC.SuppressFinalize runs.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        /// <summary>
        /// Numbers are neither alphabetical nor grouped: Disabled is 3, between ProtocolD (2) and
        /// ExtendedCoaxitron (4). An unset value is Unknown.
        /// </summary>
        public enum PtzControlProtocol
        {
            Unknown = 0,
            Coaxitron = 1,
            ProtocolD = 2,
            Disabled = 3,
            ExtendedCoaxitron = 4,
            ProtocolP = 5
        }
        public partial class Ptz : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native PTZ configuration of a data source.
            /// </summary>
            internal unsafe VxSdk.IVxDataSourceConfig.Ptz* _configPtz;
            /// <summary>
            /// Keeps the pointer unchanged until Dispose.
            /// </summary>
            public unsafe Ptz(VxSdk.IVxDataSourceConfig.Ptz* vxConfigPtz)
            {
                _configPtz = vxConfigPtz;
            }

            /// <summary>
            /// Runs _Release on _configPtz from Dispose(bool).
            /// </summary>
            private void _Destroy( ) { this._Release(); }

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            /// <summary>
            /// Releases via Dispose(true), then suppresses finalization.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        /// <summary>
        /// Numbers follow alphabetical order, so Low (3) is greater than High (2) and Medium is 4.
        /// Never compare levels by their numbers.
        /// </summary>
        public enum SmartCompressionLevel
        {
            Unknown = 0,
            Disabled = 1,
            High = 2,
            Low = 3,
            Medium = 4
        }
        public partial class SmartCompression : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native smart compression configuration.
            /// </summary>
            internal unsafe VxSdk.IVxDataSourceConfig.SmartCompression* _configSmartCompression;
            /// <summary>
            /// Stores the pointer as given.
            /// </summary>
            public unsafe SmartCompression(VxSdk.IVxDataSourceConfig.SmartCompression* vxConfigSmartCompression)
            {
                _configSmartCompression = vxConfigSmartCompression;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Forwards every read to _GetLimits.
            /// </summary>
            public VxSdkNet.ResourceLimits Limits { get { return _GetLimits(); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            /// <summary>
            /// Dispose(true), then GC.SuppressFinalize.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }

        public partial class VideoEncoding : System.IDisposable
        {
            /// <summary>
            /// Pointer to the native video encoding configuration. It is used by
            /// _GetConfigurationOptions, _SetResolution and _Release.
            /// </summary>
            internal unsafe VxSdk.IVxDataSourceConfig.VideoEncoding* _configVideoEncoding;
            /// <summary>
            /// Saves the pointer; nothing is fetched at construction.
            /// </summary>
            public unsafe VideoEncoding(VxSdk.IVxDataSourceConfig.VideoEncoding* vxConfigVideoEncoding)
            {
                _configVideoEncoding = vxConfigVideoEncoding;
            }

            private void _Destroy( ) { this._Release(); }

            #region PROPERTIES

            /// <summary>
            /// Each read calls _GetConfigurationOptions and yields a list of VideoEncodingOption
            /// data objects, which need no disposal.
            /// </summary>
            public System.Collections.Generic.List<VxSdkNet.VideoEncodingOption> ConfigurationOptions { get { return _GetConfigurationOptions(); } }
            /// <summary>
            /// Write-only. Assigning calls _SetResolution, whose name differs from the property's,
            /// and reading StreamResolution does not compile.
            /// </summary>
            public VxSdkNet.Resolution StreamResolution { set { _SetResolution(value); } }
            #endregion

            #region IDISPOSABLE

            [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
            {
                _Destroy();
            }

            /// <summary>
            /// Releases the native encoding object via Dispose(true), then suppresses finalization.
            /// </summary>
            public void Dispose()
            {
                this.Dispose(true);
                System.GC.SuppressFinalize(this);
            }
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Plain record of one line count result; there is no constructor body, so every field keeps
    /// its default.
    /// </summary>
    public class LineCount
    {
        #region ALL_PRIVATE_FIELDS

        private string _AnalyticBehaviorId;
        /// <summary>
        /// Count is stored on its own. Nothing here derives it from InCount and OutCount or adds
        /// any correction to it.
        /// </summary>
        private int _Count;
        /// <summary>
        /// Each count has a matching Correction field. The class only stores both values and never
        /// combines them.
        /// </summary>
        private int _CountCorrection;
        /// <summary>
        /// Until set, EndTime and StartTime are DateTime.MinValue, and AnalyticBehaviorId is null.
        /// </summary>
        private System.DateTime _EndTime;
        private int _InCount;
        private int _InCountCorrection;
        private int _OutCount;
        private int _OutCountCorrection;
        private System.DateTime _StartTime;
        #endregion

        #region ALL_PUBLIC_PROPERTIES

        public string AnalyticBehaviorId { get { return _AnalyticBehaviorId; } set { _AnalyticBehaviorId = value; } }
        public int Count { get { return _Count; } set { _Count = value; } }
        public int CountCorrection { get { return _CountCorrection; } set { _CountCorrection = value; } }
        public System.DateTime EndTime { get { return _EndTime; } set { _EndTime = value; } }
        public int InCount { get { return _InCount; } set { _InCount = value; } }
        public int InCountCorrection { get { return _InCountCorrection; } set { _InCountCorrection = value; } }
        public int OutCount { get { return _OutCount; } set { _OutCount = value; } }
        public int OutCountCorrection { get { return _OutCountCorrection; } set { _OutCountCorrection = value; } }
        public System.DateTime StartTime { get { return _StartTime; } set { _StartTime = value; } }
        #endregion
    }

    /// <summary>
    /// Describes which line counts to ask for: the analytic behaviors, the time span and the bucket
    /// size.
    /// </summary>
    public class LineCountingRequest
    {
        #region ALL_NESTED_ENUMS

        /// <summary>
        /// Numbers follow alphabetical order, so Hour (2) is greater than Day (1) although an hour
        /// is shorter. Do not compare intervals numerically.
        /// </summary>
        public enum TimeInterval
        {
            Unknown = 0,
            Day = 1,
            Hour = 2,
            Month = 3
        }
        #endregion

        #region ALL_PRIVATE_FIELDS

        private System.Collections.Generic.List<string> _AnalyticBehaviorIds;
        private System.DateTime _EndTime;
        /// <summary>
        /// Not set in the constructor, so Interval starts as Unknown (0).
        /// </summary>
        private LineCountingRequest.TimeInterval _Interval;
        private System.DateTime _StartTime;
        #endregion

        /// <summary>
        /// Only the id list is created here, empty. StartTime and EndTime stay at DateTime.MinValue
        /// until assigned.
        /// </summary>
        public LineCountingRequest()
        {
            _AnalyticBehaviorIds = new System.Collections.Generic.List<string>();
        }
        #region ALL_PUBLIC_PROPERTIES

        /// <summary>
        /// The setter keeps the list reference it is given; assigning null leaves the getter
        /// returning null.
        /// </summary>
        public System.Collections.Generic.List<string> AnalyticBehaviorIds { get { return _AnalyticBehaviorIds; } set { _AnalyticBehaviorIds = value; } }
        public System.DateTime EndTime { get { return _EndTime; } set { _EndTime = value; } }
        public LineCountingRequest.TimeInterval Interval { get { return _Interval; } set { _Interval = value; } }
        public System.DateTime StartTime { get { return _StartTime; } set { _StartTime = value; } }
        #endregion
    }

    /// <summary>
    /// Pair of strings with an empty constructor. Ip and Name are null until set.
    /// </summary>
    public class LinkedPtzInfo
    {
        #region ALL_PRIVATE_FIELDS

        private string _Ip;
        private string _Name;
        #endregion

        public LinkedPtzInfo()
        {
        }
        #region ALL_PUBLIC_PROPERTIES

        public string Ip { get { return _Ip; } set { _Ip = value; } }
        public string Name { get { return _Name; } set { _Name = value; } }
        #endregion
    }

    /// <summary>
    /// Settings for a new analytic. Only MinConfidence and Size get values in the constructor.
    /// </summary>
    public class NewAnalyticConfig
    {
        #region ALL_PRIVATE_FIELDS

        private float _MinConfidence;
        private string _PtzPresetName;
        private Resolution _Size;
        #endregion

        public NewAnalyticConfig()
        {
            // MinConfidence defaults to 0.5f. The setter stores any float without a range check.
            _MinConfidence = 0.5f;
            // Size starts as a new Resolution, so it is not null unless null is assigned.
            // PtzPresetName is still null.
            _Size = new Resolution();
        }
        #region ALL_PUBLIC_PROPERTIES

        public float MinConfidence { get { return _MinConfidence; } set { _MinConfidence = value; } }
        public string PtzPresetName { get { return _PtzPresetName; } set { _PtzPresetName = value; } }
        public Resolution Size { get { return _Size; } set { _Size = value; } }
        #endregion
    }

    /// <summary>
    /// Plain rectangle whose four ints all start at 0 and are stored as given. NewPixelSearch holds
    /// a list of these as zones.
    /// </summary>
    public class Rect
    {
        #region ALL_PRIVATE_FIELDS

        private int _Height;
        private int _Left;
        private int _Top;
        private int _Width;
        #endregion

        public Rect()
        {
        }
        #region ALL_PUBLIC_PROPERTIES

        public int Height { get { return _Height; } set { _Height = value; } }
        public int Left { get { return _Left; } set { _Left = value; } }
        public int Top { get { return _Top; } set { _Top = value; } }
        public int Width { get { return _Width; } set { _Width = value; } }
        #endregion
    }

    /// <summary>
    /// Parameters for a pixel search: a Rows by Columns grid, a time span and a list of Rect zones.
    /// </summary>
    public class NewPixelSearch
    {
        #region ALL_PRIVATE_FIELDS

        /// <summary>
        /// Columns and Rows start at 0 until set.
        /// </summary>
        private int _Columns;
        private int _Rows;
        private System.DateTime _SearchEndTime;
        private System.DateTime _SearchStartTime;
        private System.Collections.Generic.List<Rect> _Zones;
        #endregion

        /// <summary>
        /// Only Zones is created, as an empty list. The DateTime fields stay at DateTime.MinValue
        /// until assigned.
        /// </summary>
        public NewPixelSearch()
        {
            _Zones = new System.Collections.Generic.List<Rect>();
        }
        #region ALL_PUBLIC_PROPERTIES

        public int Columns { get { return _Columns; } set { _Columns = value; } }
        public int Rows { get { return _Rows; } set { _Rows = value; } }
        public System.DateTime SearchEndTime { get { return _SearchEndTime; } set { _SearchEndTime = value; } }
        public System.DateTime SearchStartTime { get { return _SearchStartTime; } set { _SearchStartTime = value; } }
        /// <summary>
        /// Adding to the list returned by the getter changes this object's own list. Assigning
        /// replaces it with the caller's list reference.
        /// </summary>
        public System.Collections.Generic.List<Rect> Zones { get { return _Zones; } set { _Zones = value; } }
        #endregion
    }
}
