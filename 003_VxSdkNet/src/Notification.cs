/*
 * Wraps a raw IVxNotification pointer and exposes its targets in two forms: role and user ids as
 * string lists, and Role and User objects. The id getters call private helpers, while the object
 * getters call the public GetRoles and GetUsers with null. No getter caches its result. Dispose
 * releases through _UninitFuncs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace VxSdkNet
{
    public partial class Notification
      : IDisposable
    {
        internal unsafe VxSdk.IVxNotification* _notification;

        /*
         * Configuration for notifying users and roles when a situation occurs.
         */
        public unsafe Notification(VxSdk.IVxNotification* vxNotification)
        {
            _notification = vxNotification;
        }

        private void _Init()
        {
            _UninitFuncs();
        }

        #region PropertyGetters
        public List<string> RoleIds
        {
            get { return _GetRoleIds(); }
        }
        /// <summary>
        /// This is the same call as GetRoles(null), so reading the property twice makes two such
        /// calls.
        /// </summary>
        public List<Role> Roles
        {
            get { return GetRoles(null); }
        }
        public List<string> UserIds
        {
            get { return _GetUserIds(); }
        }
        /// <summary>
        /// This getter mirrors Roles, going through GetUsers(null) on every read.
        /// </summary>
        public List<User> Users
        {
            get { return GetUsers(null); }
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
