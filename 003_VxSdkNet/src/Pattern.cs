/*
 * Wraps a native PTZ pattern pointer. `Dispose` releases the native object once, after which
 * `Name` must not be read.
 */
using System;
using VxSdk;

namespace VxSdkNet
{
    /// <summary>
    /// A PTZ pattern, a recorded tour that a PtzController runs.
    /// </summary>
    public class Pattern : IDisposable
    {
        /// <summary>
        /// This is internal so `PtzController.TriggerPattern` can read the pattern's id directly.
        /// </summary>
        internal unsafe IVxPattern* _pattern;

        public unsafe Pattern(IVxPattern* vxPattern)
        {
            _pattern = vxPattern;
        }

        public unsafe string Name
        {
            get { return Strings.FromUnsignedFixedBuffer(_pattern->name); }
        }

        public unsafe void Dispose()
        {
            // The pointer is nulled after `Delete`, so disposing twice is harmless.
            if (_pattern != null)
                _pattern->Delete();
            _pattern = null;
            GC.SuppressFinalize(this);
        }
    }
}
