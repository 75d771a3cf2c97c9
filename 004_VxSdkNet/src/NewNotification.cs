/*
 * Holds a new notification's roles. The list starts empty, so Roles is non-null unless a caller
 * assigns null.
 */
using System.Collections.Generic;

namespace VxSdkNet
{
    public class NewNotification
    {
        private List<Role> _roles;

        public NewNotification()
        {
            _roles = new List<Role>();
        }

        public List<Role> Roles
        {
            get { return _roles; }
            set { _roles = value; }
        }
    }
}
