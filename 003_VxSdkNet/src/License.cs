using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class License
      : IDisposable
    {

        /// <summary>
        /// Numeric order is not a ranking. Unlicensed (3) sits between Professional (2) and Camera
        /// (4), so compare by member, not with &lt; or &gt;.
        /// </summary>
        public enum SystemLicenseTypes
        {
            Unknown = 0
            , Enterprise = 1
            , Professional = 2
            , Unlicensed = 3
            , Camera = 4
        }

        internal unsafe VxSdk.IVxLicense* _license;

        /*
         * A license for this server's set of features or capabilities. Multiple server's in a
         * collection of servers may effectively share their licensing resources. In the event that
         * a server does not contain any licenses of its own, it may use licenses of other
         * servers in the given collection.
         */
        public unsafe License(VxSdk.IVxLicense* vxLicense)
        {
            // The pointer is stored exactly as passed, with no null check.
            _license = vxLicense;
        }

        private void _Init()
        {
            _UninitFuncs();
        }

        #region PropertyGetters
        /// <summary>
        /// Each read calls _GetLicenseFeatures again, and the returned LicenseFeature objects are
        /// disposable.
        /// </summary>
        public List<LicenseFeature> LicenseFeatures
        {
            get { return _GetLicenseFeatures(); }
        }
        public LicenseSup LicenseSupInfo
        {
            get { return _GetLicenseSup(); }
        }
        #endregion

        #region IDisposable
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                _UninitFuncs();
            else
                _UninitFuncs();
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
