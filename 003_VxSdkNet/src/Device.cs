/*
 * Wraps a native device held by pointer: getters decode its fixed text buffers or read fields
 * directly, setters forward to native setters, and Dispose deletes the native object, after which
 * no member may be used.
 */
using System;
using VxSdk;

namespace VxSdkNet
{
    /// <summary>
    /// A device known to the system: a camera, a recorder or an integration such as this one.
    /// </summary>
    public class Device : IDisposable
    {
        public enum Types
        {
            Unknown,
            Integration
        }

        internal unsafe IVxDevice* _device;

        /// <summary>
        /// The instance owns the pointer from here, since Dispose deletes it.
        /// </summary>
        public unsafe Device(IVxDevice* vxDevice)
        {
            _device = vxDevice;
        }

        public unsafe string Id
        {
            get { return Strings.FromUnsignedFixedBuffer(_device->id); }
        }

        public unsafe string Ip
        {
            get { return Strings.FromUnsignedFixedBuffer(_device->ip); }
        }

        public unsafe string Name
        {
            get { return Strings.FromUnsignedFixedBuffer(_device->name); }
        }

        public unsafe int Port
        {
            get { return _device->port; }
            set { _device->SetPort(value); }
        }

        /// <summary>
        /// A type this wrapper does not name reads as Unknown.
        /// </summary>
        public unsafe Types Type
        {
            get
            {
                Types type;
                // The parse is case-sensitive, so "integration" reads as Unknown, while numeric
                // text such as "1" parses to Integration.
                return Enum.TryParse(Strings.FromUnsignedFixedBuffer(_device->type), out type) ? type : Types.Unknown;
            }
        }

        public unsafe string Version
        {
            get { return Strings.FromUnsignedFixedBuffer(_device->version); }
            set { _device->SetVersion(value); }
        }

        public unsafe void Dispose()
        {
            if (_device != null)
                _device->Delete();
            // Nulling the pointer makes a second Dispose skip Delete rather than delete twice.
            _device = null;
            GC.SuppressFinalize(this);
        }
    }
}
