/*
 * Holds a native driver pointer and releases it through Dispose, which runs Cleanup and then
 * suppresses finalization.
 */
using System;
using VxSdk;

namespace VxSdkNet
{
    public partial class Driver : IDisposable
    {
        internal unsafe IVxDriver* _driver;

        public unsafe Driver(IVxDriver* vxDriver)
        {
            _driver = vxDriver;
        }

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
