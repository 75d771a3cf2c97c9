/*
 * Wraps a native PTZ controller pointer and exposes patterns and presets through getters that call
 * GetPatterns or GetPresets with null on every read. It also defines the direction enums for iris,
 * zoom and focus. Dispose runs Cleanup and then suppresses finalization.
 */
using System;
using System.Collections.Generic;
using VxSdk;

namespace VxSdkNet
{
    public partial class PtzController : IDisposable
    {
        internal unsafe IVxPtzController* _ptzController;

        public unsafe PtzController(IVxPtzController* ptzController)
        {
            _ptzController = ptzController;
        }

        /// <summary>
        /// The numbering starts at zero, so Stop is 0, Close is 1 and Open is 2.
        /// </summary>
        public enum IrisDirections
        {
            Stop,
            Close,
            Open
        }

        /// <summary>
        /// Unlike the other two enums, None is 0 here and Stop is 1, so a default ZoomDirections
        /// value is None rather than Stop.
        /// </summary>
        public enum ZoomDirections
        {
            None,
            Stop,
            In,
            Out
        }

        public enum FocusDirections
        {
            Stop,
            Far,
            Near
        }


        public List<Pattern> Patterns
        {
            get
            {
                return GetPatterns(null);
            }
        }

        public List<Preset> Presets
        {
            get
            {
                return GetPresets(null);
            }
        }



        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs whatever the disposing flag is.
            Cleanup();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
