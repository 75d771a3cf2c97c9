using System;
using System.Collections.Generic;
using VxSdk;

namespace VxSdkNet
{
    /// <summary>
    /// Represents an internal event in a system.
    /// </summary>
    public unsafe class InternalEvent
    {
        /// <summary>
        /// Native event pointer; the finalizer frees it only when the parameterless constructor
        /// allocated it.
        /// </summary>
        internal VxInternalEvent* _internalEvent;
        private readonly bool _ownsEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="InternalEvent" /> class.
        /// </summary>
        /// <param name="vxInternalEvent">The native internal event.</param>
        public InternalEvent(VxInternalEvent* vxInternalEvent)
        {
            _internalEvent = vxInternalEvent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InternalEvent" /> class with a new native event.
        /// </summary>
        public InternalEvent()
        {
            // The 140-byte size must match the size passed to Free below and in the finalizer, or
            // the block is released with the wrong length.
            var internalEvent = (VxInternalEvent*)VxMarshal.Allocate(140);
            try
            {
                // If allocation returned null, initialization is skipped and the null pointer is
                // stored, so later property reads fail.
                if (internalEvent != null)
                    VxMarshal.InitInternalEvent(internalEvent);
            }
            catch
            {
                // Frees the block before rethrowing, so a failed initialization leaves no native
                // memory behind.
                VxMarshal.Free(internalEvent, 140);
                throw;
            }

            // The pointer is stored only after initialization succeeds, so the object never holds
            // half-initialized memory.
            _internalEvent = internalEvent;
            _ownsEvent = true;
        }

        ~InternalEvent()
        {
            if (_ownsEvent)
                VxMarshal.Free(_internalEvent, 140);
        }

        /// <summary>
        /// Specifies the event types.
        /// </summary>
        public enum EventType
        {
            /// <summary>Unknown event type.</summary>
            Unknown = 0,
            /// <summary>System connection lost.</summary>
            SystemConnectionLost = 1,
            /// <summary>System connection restored.</summary>
            SystemConnectionRestored = 2,
            /// <summary>Grace license expired.</summary>
            GraceLicenseExpired = 3,
            /// <summary>System license expired.</summary>
            SystemLicenseExpired = 4,
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        public string Id
        {
            get { return VxMarshal.ConvertString(_internalEvent->id); }
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        public List<KeyValuePair<string, string>> Properties
        {
            get
            {
                var properties = new List<KeyValuePair<string, string>>();

                // propertySize gives the number of entries in the properties array; a size of zero
                // returns an empty list.
                for (var index = 0; index < _internalEvent->propertySize; ++index)
                {
                    // Each entry is copied into managed strings, so the returned list can still be
                    // read after the native event changes.
                    var pair = new KeyValuePair<string, string>(
                        VxMarshal.ConvertString(_internalEvent->properties[index].key),
                        VxMarshal.ConvertString(_internalEvent->properties[index].value));

                    properties.Add(pair);
                }

                return properties;
            }
        }

        /// <summary>
        /// Gets the system ID.
        /// </summary>
        public string SystemId
        {
            get { return VxMarshal.ConvertString(_internalEvent->systemId); }
        }

        /// <summary>
        /// Gets the event type.
        /// </summary>
        public EventType Type
        {
            // Casting the native integer does not check it, so a value outside 0 to 4 comes back
            // as an unnamed EventType value.
            get { return (EventType)_internalEvent->type; }
        }
    }
}
