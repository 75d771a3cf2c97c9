/*
 * Wraps a native relay output record and reads its fields from fixed byte offsets. The relay state
 * is changed only through _SetRelayState, never by writing native memory directly.
 */
using System;
using System.Runtime.ExceptionServices;
using VxSdk;

namespace VxSdkNet
{
    // ------ Supporting Class ------ //

    public partial class RelayOutput : IDisposable
    {
        public enum RelayStates
        {
            Unknown = 0,
            Active = 1,
            Inactive = 2
        }

        internal unsafe IVxRelayOutput* _relayOutput;

        public unsafe RelayOutput(IVxRelayOutput* vxRelayOutput)
        {
            _relayOutput = vxRelayOutput;
        }

        public unsafe string Description
        {
            // Offset 5 follows the one-byte enabled flag at 4. Id starts at 260, which leaves 255
            // bytes for this text.
            get { return Utils.ConvertToString((sbyte*)((byte*)_relayOutput + 5)); }
        }

        public Device HostDevice
        {
            get { return _GetHostDevice(); }
        }

        public unsafe string Id
        {
            get { return Utils.ConvertToString((sbyte*)((byte*)_relayOutput + 260)); }
        }

        public unsafe bool IsEnabled
        {
            get
            {
                // Refresh runs before the read so the flag reflects the current native value.
                // State and the text fields do not refresh first.
                Refresh();
                return *((byte*)_relayOutput + 4) != 0;
            }
        }

        public ResourceLimits Limits
        {
            get { return _GetLimits(); }
        }

        public unsafe string Name
        {
            get { return Utils.ConvertToString((sbyte*)((byte*)_relayOutput + 324)); }
        }

        public unsafe RelayStates State
        {
            get
            {
                // The int at 388 is cast without checks, so values other than 0–2 come back as
                // unnamed RelayStates.
                return (RelayStates)(*(int*)((byte*)_relayOutput + 388));
            }
            set { _SetRelayState(value); }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            ReleaseNative();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
