/*
 * Holds a native preset pointer and releases it through Dispose, which runs Cleanup and then
 * suppresses finalization.
 */
using System;
using VxSdk;

namespace VxSdkNet
{
    public partial class Preset : IDisposable
    {
        internal unsafe IVxPreset* _preset;

        public unsafe Preset(IVxPreset* vxPreset)
        {
            _preset = vxPreset;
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
