using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class LicenseFeature
      : IDisposable
    {

        internal unsafe VxSdk.IVxLicenseFeature* _licenseFeature;

        /*
         * A LicenseFeature for this server's set of features or capabilities. Multiple server's
         * in a collection of servers may effectively share their licensing resources. In the
         * event that a server does not contain any licenses of its own, it may use licenses of
         * other servers in the given collection.
         */
        public unsafe LicenseFeature(VxSdk.IVxLicenseFeature* vxLicenseFeature)
        {
            // The pointer is stored exactly as passed, with no null check.
            _licenseFeature = vxLicenseFeature;
        }

        private void _Init()
        {
            _UninitFuncs();
        }

        #region PropertyGetters
        /// <summary>
        /// This property is backed by _GetCapabilityRequest and is fetched again on each read.
        /// </summary>
        public string CapabilityRequestEndpoint
        {
            get { return _GetCapabilityRequest(); }
        }
        /// <summary>
        /// The property form always passes null to GetCommissionedDevices. Call the method directly
        /// to pass any other argument.
        /// </summary>
        public List<Device> CommissionedDevices
        {
            get { return GetCommissionedDevices(null); }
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
