using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    /// <summary>
    /// Represents a rule in a system.
    /// Rules are used to connect triggers with scripts, telling the system to perform actions when events and conditions happen (or don't happen).
    /// </summary>
    public unsafe partial class Rule : IDisposable
    {
        /// <summary>
        /// Native pointer wrapped by this object; every property reads through it, so it must stay
        /// valid until disposed.
        /// </summary>
        internal VxSdk.IVxRule* _rule;

        /// <summary>
        /// Initializes a new instance of the <see cref="Rule" /> class.
        /// </summary>
        /// <param name="vxRule">The native rule.</param>
        public Rule(VxSdk.IVxRule* vxRule)
        {
            _rule = vxRule;
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        public string Id
        {
            get { return VxMarshal.ConvertString(_rule->id); }
        }

        /// <summary>
        /// Gets a value indicating whether the rule is enabled.
        /// </summary>
        public bool IsEnabled
        {
            // Read straight from native memory on each access, so it reflects the native state at
            // that moment.
            get { return _rule->isEnabled; }
        }

        /// <summary>
        /// Gets the system resource limits.
        /// </summary>
        public ResourceLimits Limits
        {
            get { return _GetLimits(); }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get { return VxMarshal.ConvertString(_rule->name); }
        }

        /// <summary>
        /// Gets or sets the script.
        /// </summary>
        public string Script
        {
            get { return _GetScript(); }
            set { _SetScript(value); }
        }

        /// <summary>
        /// Gets or sets the time tables.
        /// </summary>
        public List<TimeTable> TimeTables
        {
            // Passing null reads the time tables without any filter; each read builds new wrapper
            // objects.
            get { return GetTimeTables(null); }
            // Assign a whole list to change the time tables; editing the list returned by the
            // getter changes nothing in native memory.
            set { _SetTimeTables(value); }
        }

        /// <summary>
        /// Gets or sets the triggers.
        /// </summary>
        public List<RuleTrigger> Triggers
        {
            get { return _GetTriggers(); }
            // As with the time tables, only assigning a whole list updates the native triggers.
            set { _SetTriggers(value); }
        }

        /// <summary>
        /// Releases the native rule.
        /// </summary>
        /// <param name="disposing">Whether the call comes from <see cref="Dispose()" />.</param>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // The disposing flag is ignored, so the native rule is released the same way on every
            // call.
            ReleaseNative();
        }

        /// <summary>
        /// Releases the native rule.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose has already released the native memory, so no finalizer needs to run.
            GC.SuppressFinalize(this);
        }
    }
}
