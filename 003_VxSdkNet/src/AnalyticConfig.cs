/*
 * Wraps a native analytic-config pointer. The constructor stores the pointer. AnalyticBehaviors
 * reads through _GetAnalyticBehaviors and Size writes through _SetResolutionSize. Dispose runs
 * Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
    public partial class AnalyticConfig : IDisposable
    {
        internal unsafe IVxAnalyticConfig* _analyticConfig;

        public unsafe AnalyticConfig(IVxAnalyticConfig* vxAnalyticConfig)
        {
            _analyticConfig = vxAnalyticConfig;
        }

        public List<AnalyticBehavior> AnalyticBehaviors
        {
            get
            {
                // Runs on every read and nothing is cached here, so two reads make two calls.
                return _GetAnalyticBehaviors();
            }
        }

        public Resolution Size
        {
            set
            {
                _SetResolutionSize(value);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches run Cleanup, so the result doesn't depend on disposing.
            if (disposing == true)
            {
                Cleanup();
            }
            else
            {
                Cleanup();
            }
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
    }
}
