/*
 * Describes limits on resource fields with typed holder classes for boolean, float, integer, list,
 * object and string fields. Each holder pairs a FieldName with defaults, bounds or option lists,
 * and stores Has flags beside the matching values. The outer class owns a native VxLimits pointer.
 * Dispose, on either path, hands that pointer to NativeMethods.ReleaseResourceLimits and then
 * clears the field. The holder classes hold no native state; they are get/set property bags with
 * no validation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using VxSdk;

namespace VxSdkNet
{
    public class ResourceLimits : IDisposable
    {
        /// <summary>
        /// Holds a field name, a default and the allowed bool values. Each setter stores its
        /// argument unchecked, so HasDefaultValue and DefaultValue stay consistent only if the
        /// caller keeps them so.
        /// </summary>
        public class BooleanLimit
        {
            private bool _DefaultValue;

            private string _FieldName;

            private bool _HasDefaultValue;

            /// <summary>
            /// Null until a caller assigns a list. Options returns this same reference, so editing
            /// the returned list changes this limit.
            /// </summary>
            private List<bool> _Options;

            public bool DefaultValue
            {
                // U1 makes the interop marshaler pass this bool as one byte instead of the default
                // four-byte BOOL.
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return _DefaultValue;
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    _DefaultValue = value;
                }
            }

            public string FieldName
            {
                get
                {
                    return _FieldName;
                }
                set
                {
                    _FieldName = value;
                }
            }

            public bool HasDefaultValue
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return _HasDefaultValue;
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    _HasDefaultValue = value;
                }
            }

            public List<bool> Options
            {
                get
                {
                    return _Options;
                }
                set
                {
                    _Options = value;
                }
            }
        }

        /// <summary>
        /// Adds optional minimum and maximum bounds to a float default and options. Nothing here
        /// checks that MinValue is at most MaxValue or that DefaultValue lies between them.
        /// </summary>
        public class FloatLimit
        {
            private float _DefaultValue;

            private string _FieldName;

            private bool _HasDefaultValue;

            private bool _HasMaxValue;

            private bool _HasMinValue;

            /// <summary>
            /// Zero until set. Read it with HasMaxValue, since 0 alone can't tell an unset bound
            /// from a real bound of 0.
            /// </summary>
            private float _MaxValue;

            private float _MinValue;

            private List<float> _Options;

            public float DefaultValue
            {
                get
                {
                    return _DefaultValue;
                }
                set
                {
                    _DefaultValue = value;
                }
            }

            public string FieldName
            {
                get
                {
                    return _FieldName;
                }
                set
                {
                    _FieldName = value;
                }
            }

            public bool HasDefaultValue
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return _HasDefaultValue;
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    _HasDefaultValue = value;
                }
            }

            public bool HasMaxValue
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return _HasMaxValue;
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    _HasMaxValue = value;
                }
            }

            public bool HasMinValue
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return _HasMinValue;
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    _HasMinValue = value;
                }
            }

            public float MaxValue
            {
                get
                {
                    return _MaxValue;
                }
                set
                {
                    _MaxValue = value;
                }
            }

            public float MinValue
            {
                get
                {
                    return _MinValue;
                }
                set
                {
                    _MinValue = value;
                }
            }

            /// <summary>
            /// Same shared-reference rule as BooleanLimit.Options; null or an empty list is stored
            /// as given.
            /// </summary>
            public List<float> Options
            {
                get
                {
                    return _Options;
                }
                set
                {
                    _Options = value;
                }
            }
        }

        /// <summary>
        /// Same shape as FloatLimit but with int values and no Options list, so allowed values come
        /// only from bounds and the default.
        /// </summary>
        public class IntegerLimit
        {
            private int _DefaultValue;

            private string _FieldName;

            private bool _HasDefaultValue;

            /// <summary>
            /// HasMinValue and HasMaxValue are independent, so a limit may have only a floor, only
            /// a ceiling, both or neither.
            /// </summary>
            private bool _HasMaxValue;

            private bool _HasMinValue;

            /// <summary>
            /// For example, MinValue 10 and MaxValue 5 are both accepted by the setters, so any
            /// range check belongs to whoever reads the limit.
            /// </summary>
            private int _MaxValue;

            private int _MinValue;

            public int DefaultValue
            {
                get
                {
                    return _DefaultValue;
                }
                set
                {
                    _DefaultValue = value;
                }
            }

            public string FieldName
            {
                get
                {
                    return _FieldName;
                }
                set
                {
                    _FieldName = value;
                }
            }

            public bool HasDefaultValue
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return _HasDefaultValue;
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    _HasDefaultValue = value;
                }
            }

            public bool HasMaxValue
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return _HasMaxValue;
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    _HasMaxValue = value;
                }
            }

            public bool HasMinValue
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return _HasMinValue;
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    _HasMinValue = value;
                }
            }

            public int MaxValue
            {
                get
                {
                    return _MaxValue;
                }
                set
                {
                    _MaxValue = value;
                }
            }

            public int MinValue
            {
                get
                {
                    return _MinValue;
                }
                set
                {
                    _MinValue = value;
                }
            }
        }

        /// <summary>
        /// Bounds how many items a list field holds, not the item values. MinItems and MaxItems
        /// start at 0, and their Has flags start at false.
        /// </summary>
        public class ListLimit
        {
            private string _FieldName;

            private bool _HasMaxItems;

            private bool _HasMinItems;

            private int _MaxItems;

            private int _MinItems;

            public string FieldName
            {
                get
                {
                    return _FieldName;
                }
                set
                {
                    _FieldName = value;
                }
            }

            public bool HasMaxItems
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return _HasMaxItems;
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    _HasMaxItems = value;
                }
            }

            public bool HasMinItems
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return _HasMinItems;
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    _HasMinItems = value;
                }
            }

            /// <summary>
            /// The setters accept any int, with no check that MaxItems is at least MinItems or that
            /// either is non-negative.
            /// </summary>
            public int MaxItems
            {
                get
                {
                    return _MaxItems;
                }
                set
                {
                    _MaxItems = value;
                }
            }

            public int MinItems
            {
                get
                {
                    return _MinItems;
                }
                set
                {
                    _MinItems = value;
                }
            }
        }

        /// <summary>
        /// Only a field name and a list of string options; it has no default or bounds.
        /// </summary>
        public class ObjectLimit
        {
            private string _FieldName;

            private List<string> _Options;

            public string FieldName
            {
                get
                {
                    return _FieldName;
                }
                set
                {
                    _FieldName = value;
                }
            }

            public List<string> Options
            {
                get
                {
                    return _Options;
                }
                set
                {
                    _Options = value;
                }
            }
        }

        /// <summary>
        /// Holds a string default and options but no bounds. DefaultValue starts null until
        /// assigned.
        /// </summary>
        public class StringLimit
        {
            private string _DefaultValue;

            private string _FieldName;

            private bool _HasDefaultValue;

            private List<string> _Options;

            public string DefaultValue
            {
                get
                {
                    return _DefaultValue;
                }
                set
                {
                    _DefaultValue = value;
                }
            }

            public string FieldName
            {
                get
                {
                    return _FieldName;
                }
                set
                {
                    _FieldName = value;
                }
            }

            public bool HasDefaultValue
            {
                [return: MarshalAs(UnmanagedType.U1)]
                get
                {
                    return _HasDefaultValue;
                }
                [param: MarshalAs(UnmanagedType.U1)]
                set
                {
                    _HasDefaultValue = value;
                }
            }

            /// <summary>
            /// Null until set, and returned by reference like the other Options lists.
            /// </summary>
            public List<string> Options
            {
                get
                {
                    return _Options;
                }
                set
                {
                    _Options = value;
                }
            }
        }
        /// <summary>
        /// The native limits block that Cleanup releases; null after the first Cleanup.
        /// </summary>
        internal unsafe VxLimits* _limits;

        /// <summary>
        /// Stores the pointer without copying it. Dispose on this object later passes it to
        /// ReleaseResourceLimits, so the native block is released through this wrapper.
        /// </summary>
        public unsafe ResourceLimits(VxLimits* vxLimits)
        {
            _limits = vxLimits;
        }

        private unsafe void Cleanup()
        {
            // Runs before the field is cleared so the native call receives the live pointer.
            // Because the field is nulled afterwards, a second Dispose passes null instead of the
            // released address.
            NativeMethods.ReleaseResourceLimits(_limits);

            _limits = null;

            // Keeps this wrapper reachable until the native release has returned, so the GC cannot
            // collect it mid-call.
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call Cleanup, so every disposal path releases the native block the
            // same way.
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

            // Once Dispose(true) has released the pointer, this stops the runtime from finalizing
            // the object later.
            GC.SuppressFinalize(this);
        }
    }
}
