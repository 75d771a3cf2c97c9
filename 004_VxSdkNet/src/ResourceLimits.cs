using System;
using System.Collections.Generic;
using System.Linq;
using VxSdk;

namespace VxSdkNet
{
    /// <summary>
    /// Represents an accessor around a VxLimits handle for objects retrieved
    /// by the SDK.
    /// </summary>
    public unsafe class ResourceLimits : IDisposable
    {
        /// <summary>
        /// Native handle owned by this instance. Both dispose paths free it and then set it to
        /// null, so it is null after Dispose or finalization.
        /// </summary>
        internal VxLimits* _limits;

        /// <summary>
        /// Constructs a new instance of <see cref="ResourceLimits"/> from the
        /// given unmanaged <see cref="VxLimits"/> handle.
        /// </summary>
        /// <param name="vxLimits">A pointer to an unmanaged instance of
        /// VxLimits</param>
        public ResourceLimits(VxLimits *vxLimits)
        {
            // The pointer is stored as given, and the native data is not copied. From here on this
            // instance frees it, so the caller must not free or reuse the handle.
            this._limits = vxLimits;
        }

        /// <summary>
        /// Destructs the given instance of <see cref="ResourceLimits"/>. Any
        /// unmanaged resources allocated for this instance are also freed.
        /// </summary>
        ~ResourceLimits()
        {
            // Runs only when Dispose was never called, because Dispose suppresses finalization.
            // Passing false keeps this path from touching other managed objects, which may already
            // be finalized.
            this.Dispose(false);
        }

        /// <summary>
        /// Contains information about a Boolean limit option.
        /// </summary>
        public class BooleanLimit
        {
            /// <summary>
            /// Plain data holder with no validation. When HasDefaultValue is false, DefaultValue
            /// still reads as false, so check the flag before relying on it.
            /// </summary>
            private Boolean _defaultValue;
            private String _fieldName;
            private Boolean _hasDefaultValue;
            /// <summary>
            /// Stays null, not empty, until Options is assigned.
            /// </summary>
            private List<Boolean> _options;

            /// <summary>
            /// Gets or sets the default value of this limit.
            /// </summary>
            public Boolean DefaultValue
            {
                get { return _defaultValue; }
                set { _defaultValue = value; }
            }

            /// <summary>
            /// Gets or sets the name of this limit.
            /// </summary>
            public String FieldName
            {
                get { return _fieldName; }
                set { _fieldName = value; }
            }

            /// <summary>
            /// Gets or sets a Boolean value indicating whether this limit has
            /// a default value.
            /// </summary>
            public Boolean HasDefaultValue
            {
                get { return _hasDefaultValue; }
                set { _hasDefaultValue = value; }
            }
            
            /// <summary>
            /// Gets or sets the set of options names for this limit.
            /// </summary>
            public List<Boolean> Options
            {
                get { return _options; }
                set { _options = value; }
            }
        }

        /// <summary>
        /// Contains information about a floating point limit option.
        /// </summary>
        public class FloatLimit
        {
            /// <summary>
            /// Setters store values exactly as given. Nothing here checks that MinValue does not
            /// exceed MaxValue or that DefaultValue lies between them. Each Has flag says whether
            /// its companion value is meaningful. An unset value reads as 0, which cannot be told
            /// apart from a real bound of 0 without the flag.
            /// </summary>
            private float _defaultValue;
            private String _fieldName;
            private Boolean _hasDefaultValue;
            private Boolean _hasMaxValue;
            private Boolean _hasMinValue;
            private float _maxValue;
            private float _minValue;

            /// <summary>
            /// Gets or sets the default value of this limit.
            /// </summary>
            public float DefaultValue
            {
                get { return _defaultValue; }
                set { _defaultValue = value; }
            }

            /// <summary>
            /// Gets or sets the name of this limit.
            /// </summary>
            public String FieldName
            {
                get { return _fieldName; }
                set { _fieldName = value; }
            }

            /// <summary>
            /// Gets or sets a Boolean value indicating whether this limit has
            /// a default value.
            /// </summary>
            public Boolean HasDefaultValue
            {
                get { return _hasDefaultValue; }
                set { _hasDefaultValue = value; }
            }

            /// <summary>
            /// Gets or sets a Boolean value indicating whether this limit has
            /// a maximum value.
            /// </summary>
            public Boolean HasMaxValue
            {
                get { return _hasMaxValue; }
                set { _hasMaxValue = value; }
            }
            
            /// <summary>
            /// Gets or sets a Boolean value indicating whether this limit has
            /// a minimum value.
            /// </summary>
            public Boolean HasMinValue
            {
                get { return _hasMinValue; }
                set { _hasMinValue = value; }
            }

            /// <summary>
            /// Gets or sets the maximum value of this limit.
            /// </summary>
            public float MaxValue
            {
                get { return _maxValue; }
                set { _maxValue = value; }
            }

            /// <summary>
            /// Gets or sets the minimum value of this limit.
            /// </summary>
            public float MinValue
            {
                get { return _minValue; }
                set { _minValue = value; }
            }
        }

        /// <summary>
        /// Contains information about an integer limit option.
        /// </summary>
        public class IntegerLimit
        {
            /// <summary>
            /// Same layout as FloatLimit with int values. Unset bounds read as 0, so HasMinValue
            /// and HasMaxValue decide whether 0 is a real bound. For example, HasMinValue false
            /// with MinValue 0 means no lower bound.
            /// </summary>
            private int _defaultValue;
            private String _fieldName;
            private Boolean _hasDefaultValue;
            private Boolean _hasMaxValue;
            private Boolean _hasMinValue;
            private int _maxValue;
            private int _minValue;

            /// <summary>
            /// Gets or sets the default value of this limit.
            /// </summary>
            public int DefaultValue
            {
                get { return _defaultValue; }
                set { _defaultValue = value; }
            }

            /// <summary>
            /// Gets or sets the name of this limit.
            /// </summary>
            public String FieldName
            {
                get { return _fieldName; }
                set { _fieldName = value; }
            }

            /// <summary>
            /// Gets or sets a Boolean value indicating whether this limit has
            /// a default value.
            /// </summary>
            public Boolean HasDefaultValue
            {
                get { return _hasDefaultValue; }
                set { _hasDefaultValue = value; }
            }

            /// <summary>
            /// Gets or sets a Boolean value indicating whether this limit has
            /// a maximum value.
            /// </summary>
            public Boolean HasMaxValue
            {
                get { return _hasMaxValue; }
                set { _hasMaxValue = value; }
            }
            
            /// <summary>
            /// Gets or sets a Boolean value indicating whether this limit has
            /// a minimum value.
            /// </summary>
            public Boolean HasMinValue
            {
                get { return _hasMinValue; }
                set { _hasMinValue = value; }
            }

            /// <summary>
            /// Gets or sets the maximum value of this limit.
            /// </summary>
            public int MaxValue
            {
                get { return _maxValue; }
                set { _maxValue = value; }
            }

            /// <summary>
            /// Gets or sets the minimum value of this limit.
            /// </summary>
            public int MinValue
            {
                get { return _minValue; }
                set { _minValue = value; }
            }
        }

        /// <summary>
        /// Contains information about a list limit option.
        /// </summary>
        public class ListLimit
        {
            /// <summary>
            /// Bounds here count items in a list rather than limiting a value. An unset MinItems or
            /// MaxItems reads as 0, so the Has flags decide whether 0 applies. Nothing checks that
            /// MinItems does not exceed MaxItems.
            /// </summary>
            private String _fieldName;
            private Boolean _hasMaxItems;
            private Boolean _hasMinItems;
            private int _maxItems;
            private int _minItems;

            /// <summary>
            /// Gets or sets the name of this limit.
            /// </summary>
            public String FieldName
            {
                get { return _fieldName; }
                set { _fieldName = value; }
            }

            /// <summary>
            /// Gets or sets a Boolean value indicating whether this limit has
            /// a maximum value.
            /// </summary>
            public Boolean HasMaxItems
            {
                get { return _hasMaxItems; }
                set { _hasMaxItems = value; }
            }
            
            /// <summary>
            /// Gets or sets a Boolean value indicating whether this limit has
            /// a minimum value.
            /// </summary>
            public Boolean HasMinItems
            {
                get { return _hasMinItems; }
                set { _hasMinItems = value; }
            }

            /// <summary>
            /// Gets or sets the maximum value of this limit.
            /// </summary>
            public int MaxItems
            {
                get { return _maxItems; }
                set { _maxItems = value; }
            }

            /// <summary>
            /// Gets or sets the minimum value of this limit.
            /// </summary>
            public int MinItems
            {
                get { return _minItems; }
                set { _minItems = value; }
            }
        }

        /// <summary>
        /// Contains information about an object limit option.
        /// </summary>
        public class ObjectLimit
        {
            /// <summary>
            /// Carries only a name. An object option exposes no default, range or allowed values.
            /// </summary>
            private String _fieldName;

            /// <summary>
            /// Gets or sets the name of this limit.
            /// </summary>
            public String FieldName
            {
                get { return _fieldName; }
                set { _fieldName = value; }
            }
        }

        /// <summary>
        /// Contains information about a string limit option.
        /// </summary>
        public class StringLimit
        {
            /// <summary>
            /// DefaultValue can be null both when no default exists and when none was assigned, so
            /// HasDefaultValue is the reliable test.
            /// </summary>
            private String _defaultValue;
            private String _fieldName;
            private Boolean _hasDefaultValue;
            /// <summary>
            /// Stays null, not empty, until Options is assigned. The list reference is stored as
            /// given, so later changes through either reference are visible to both.
            /// </summary>
            private List<String> _options;

            /// <summary>
            /// Gets or sets the default value of this limit.
            /// </summary>
            public String DefaultValue
            {
                get { return _defaultValue; }
                set { _defaultValue = value; }
            }

            /// <summary>
            /// Gets or sets the name of this limit.
            /// </summary>
            public String FieldName
            {
                get { return _fieldName; }
                set { _fieldName = value; }
            }

            /// <summary>
            /// Gets or sets a Boolean value indicating whether this limit has
            /// a default value.
            /// </summary>
            public Boolean HasDefaultValue
            {
                get { return _hasDefaultValue; }
                set { _hasDefaultValue = value; }
            }

            /// <summary>
            /// Gets or sets the set of options names for this limit.
            /// </summary>
            public List<String> Options
            {
                get { return _options; }
                set { _options = value; }
            }
        }

        /// <summary>
        /// Destroys the current instance of <see cref="ResourceLimits"/>. Any
        /// unmanaged resources held by this instance are also released.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Suppression comes after the free. If Dispose(true) throws, finalization stays
            // registered and the finalizer still gets a chance to free the handle.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and-optionally-managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and
        /// unmanaged resources; <c>false</c> to release only unmanaged
        /// resources.</param>
        protected virtual void Dispose(Boolean disposing)
        {
            // Both branches free the same native handle. The disposing flag only selects which
            // helper runs, so an override must still reach one of them or the handle leaks.
            if (disposing)
            {
                ReleaseLimits();
            }
            else
            {
                FreeLimits();
            }
        }

        #region Private Methods 

        private void ReleaseLimits()
        {
            VxSdkUnmanaged.free(this._limits);
            // Clearing the field leaves no freed address in the instance for later reads.
            this._limits = null;
        }

        private void FreeLimits()
        {
            VxSdkUnmanaged.free(this._limits);
            // Cleared for the same reason as in ReleaseLimits. This path runs from the finalizer,
            // so it must not depend on other managed objects.
            this._limits = null;
        }
        #endregion
    }
}
