/*
 * Wraps a raw IVxEvent pointer and uses getters to expose the generator and source devices, the
 * source user, the situation and the event's key/value properties. No getter stores its result, so
 * each read goes back through its helper. The AckStates enum names acknowledgement states, with
 * Unknown as zero. Dispose calls _UninitFuncs and then suppresses finalization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class Event
      : IDisposable
    {

        public enum AckStates
        {
            /// <summary>
            /// Unknown is zero, so an uninitialized AckStates reads as Unknown and not as
            /// AckNeeded.
            /// </summary>
            Unknown = 0
            , AckNeeded = 1
            , Acked = 2
            , AutoAcked = 3
            , NoAckNeeded = 4
            , Silenced = 5
        }

        internal unsafe VxSdk.IVxEvent* _event;

        /*
         * An event occurs at a moment in time. Events may be related to a situation (it caused the
         * situation or the situation caused it), or unrelated to a situation (a user power-cycled
         * a device).
         */
        public unsafe Event(VxSdk.IVxEvent* vxEvent)
        {
            _event = vxEvent;
        }

        private void _Init()
        {
            _UninitFuncs();
        }

        #region PropertyGetters
        public Device GeneratorDevice
        {
            get { return _GetGeneratorDevice(); }
        }
        /// <summary>
        /// Properties come back as a list of pairs rather than a dictionary, so the same key can
        /// appear more than once and the pairs stay in the order the helper adds them.
        /// </summary>
        public List<System.Collections.Generic.KeyValuePair<string, string>> Properties
        {
            get { return _GetProperties(); }
        }
        public Situation Situation
        {
            get { return _GetSituation(); }
        }
        public Device SourceDevice
        {
            get { return _GetSourceDevice(); }
        }
        public User SourceUser
        {
            get { return _GetSourceUser(); }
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
