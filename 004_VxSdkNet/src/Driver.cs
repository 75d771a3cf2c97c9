/*
 * Exposes a native driver record's four text fields, each converted on demand by
 * Utils.ConvertToString from the pointer given to the constructor.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using VxSdk;

namespace VxSdkNet
{
    // ------ Supporting Class ------ //
    public partial class Driver : IDisposable
    {
        internal unsafe IVxDriver* _driver;

        public unsafe Driver(IVxDriver* vxDriver)
        {
            _driver = vxDriver;
        }

        public unsafe string Name
        {
            get { return Utils.ConvertToString((sbyte*)((byte*)_driver + 4)); }
        }

        public unsafe string Type
        {
            // The fields sit 64 bytes apart (4, 68, 132, 196), so a change to one field's size
            // means shifting every later offset.
            get { return Utils.ConvertToString((sbyte*)((byte*)_driver + 68)); }
        }
        public unsafe string Vendor
        {
            get { return Utils.ConvertToString((sbyte*)((byte*)_driver + 132)); }
        }

        public unsafe string Version
        {
            get { return Utils.ConvertToString((sbyte*)((byte*)_driver + 196)); }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            ReleaseNative();
        }

        public void Dispose()
        {
            // Dispose(true) runs ReleaseNative, and SuppressFinalize then stops the runtime from
            // running a finalizer for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
