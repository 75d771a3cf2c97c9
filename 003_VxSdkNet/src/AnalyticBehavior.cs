using System;

namespace VxSdkNet
{
    /// <summary>
    /// VxAnalyticBehavior wrapper
    /// </summary>
    public partial class AnalyticBehavior
    {
        /// <summary>
        /// Raw pointer to the native behavior object; this wrapper stores it as given and never
        /// checks it for null or frees it.
        /// </summary>
        internal unsafe VxSdk.IVxAnalyticBehavior* _analyticBehavior;

        /// <summary>
        /// AnalyticBehavior constructor.
        /// </summary>
        /// <param name="vxAnalyticBehavior">EvroNor analytic behavior object.</param>
        public unsafe AnalyticBehavior(VxSdk.IVxAnalyticBehavior* vxAnalyticBehavior)
        {
            // The pointer is kept as passed, so the native object must stay alive for as long as
            // this wrapper is used.
            _analyticBehavior = vxAnalyticBehavior;
        }

        /// <summary>
        /// Sets ObjectLineCounter associated with this AnalyticBehavior.
        /// </summary>
        public ObjectLineCounter ObjectLineCounter
        {
            // Write-only: each setter forwards straight to a native call, so there is no cached
            // value to read back.
            set
            {
                _SetObjectLineCounter(value);
            }
        }

        /// <summary>
        /// Sets ObjectInZone associated with this AnalyticBehavior.
        /// </summary>
        public ObjectInZone ObjectInZone
        {
            set
            {
                _SetObjectInZone(value);
            }
        }

        /// <summary>
        /// Sets ObjectWrongWayZone associated with this AnalyticBehavior.
        /// </summary>
        public ObjectWrongWayZone ObjectWrongWayZone
        {
            set
            {
                _SetObjectWrongWayZone(value);
            }
        }

        /// <summary>
        /// Type of Analytic Behavior supported.
        /// </summary>
        public enum AnalyticBehaviorType
        {
            /// <summary>
            /// Zero is Unknown, so a default-initialized value never reads as a real behavior type.
            /// </summary>
            Unknown = 0,
            ObjectLineCounter,
            ObjectInZone,
            ObjectWrongWay
        };

        /// <summary>
        /// Type of object that this Analytic Behavior detects
        /// </summary>
        public enum AnalyticObjectType
        {
            /// <summary>
            /// Zero is Unknown, so an unset object type stays distinguishable from Person or
            /// Vehicle.
            /// </summary>
            Unknown = 0,
            Person,
            Vehicle
        };
    }
}
